/*
 * Loads traffic regions from parsed JSON into a single shared manager and serves them by region
 * number. Each region holds its number, a traffic cap, a type code and a set of paths, where each
 * path is a list of points parsed from strings. InitFromJSON must run before the getters return
 * anything.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef
{
	public class SCTrafficRegion
	{
		public uint mRegionNumber;
		public uint mMaxRegionTraffic;
		public uint mType;
		public  List<List<CPoint>> mRegionPaths;
		
		public SCTrafficRegion()
		{
			mRegionPaths = new List<List<CPoint>>();
		}
		
		~SCTrafficRegion()
		{
			mRegionPaths.Clear();
		}
	}
	
	public class SCTrafficDetailsConfigManager
	{
		/// <summary>
		/// Regions keyed by their region number, one region per number.
		/// </summary>
		protected Dictionary<uint, SCTrafficRegion> mTrafficRegionDetailsMap;
		
		public SCTrafficDetailsConfigManager()
		{
			mTrafficRegionDetailsMap = new Dictionary<uint, SCTrafficRegion>();
		}
		
		~SCTrafficDetailsConfigManager()
		{
		}
		
		/// <summary>
		/// Created eagerly with the class, so Instance always returns the same object.
		/// </summary>
		private static readonly SCTrafficDetailsConfigManager instance = new SCTrafficDetailsConfigManager();
		
		public static SCTrafficDetailsConfigManager Instance
		{
			get
			{
				return instance;
			}
		}
		
		public void InitFromJSON(Dictionary<string, object> inJsonValue)
		{
			if(inJsonValue != null)
			{
				// Old regions are cleared only when new data is given; a null argument keeps the
				// previous map.
				mTrafficRegionDetailsMap.Clear();
				
				if(inJsonValue.ContainsKey("region_details"))
				{
					List<object> theRegionObjects = inJsonValue["region_details"] as List<object>;
					for(int iter = 0; iter < theRegionObjects.Count; ++iter)
					{
						Dictionary<string, object> regionDetails = theRegionObjects[iter] as Dictionary<string, object>;
						
						SCTrafficRegion currentRegion = new SCTrafficRegion();
						currentRegion.mRegionNumber = 0;
						currentRegion.mMaxRegionTraffic = 0;
						currentRegion.mType = 0;
						
						if(regionDetails.ContainsKey("region_number"))
						{
							currentRegion.mRegionNumber = Convert.ToUInt32(regionDetails["region_number"]);
						}
						if(regionDetails.ContainsKey("max_traffic"))
						{
							currentRegion.mMaxRegionTraffic = Convert.ToUInt32(regionDetails["max_traffic"]);
						}
						if(regionDetails.ContainsKey("reg_type"))
						{
							currentRegion.mType = Convert.ToUInt32(regionDetails["reg_type"]);
						}
						
						if(regionDetails.ContainsKey("paths"))
						{
							List<object> pathObjects = regionDetails["paths"] as List<object>;
							for(int pathiter = 0; pathiter < pathObjects.Count; ++pathiter)
							{
								List<object> points = pathObjects[pathiter] as List<object>;
								
								List<CPoint> currentPath = new List<CPoint>();
								// Each point is a string parsed by CGeometry.CPointFromString, and
								// the order of the strings becomes the order along the path.
								for(int pointIter = 0; pointIter < points.Count; ++pointIter)
								{
									CPoint currentPoint = CGeometry.CPointFromString(points[pointIter] as string);
									currentPath.Add(currentPoint);
								}
								currentRegion.mRegionPaths.Add(currentPath);
							}
						}
						else
						{
							currentRegion.mRegionPaths = new List<List<CPoint>>();
						}
						// Region numbers must be unique, because Dictionary.Add throws on a
						// repeat; every entry without region_number uses 0.
						mTrafficRegionDetailsMap.Add(currentRegion.mRegionNumber, currentRegion);
					}
				}	
			}
		}
		
		/// <summary>
		/// Returns a new list, so callers can change it without touching the map, but the regions
		/// in it are the stored objects.
		/// </summary>
		public List<SCTrafficRegion> GetTrafficRegions()
		{
			List<SCTrafficRegion> regions = new List<SCTrafficRegion>();
			
			foreach(KeyValuePair<uint, SCTrafficRegion> keyVal in mTrafficRegionDetailsMap)
			{
				if(keyVal.Value != null)
				{
					regions.Add(keyVal.Value);
				}
			}
			
			return regions;
		}
		
		public List<uint> GetTrafficRegionIDs()
		{
			List<uint> regions = new List<uint>();
			
			foreach(KeyValuePair<uint, SCTrafficRegion> keyVal in mTrafficRegionDetailsMap)
			{
				regions.Add(keyVal.Key);
			}
			
			return regions;
		}
		
		/// <summary>
		/// Returns null for an unknown region number.
		/// </summary>
		public SCTrafficRegion GetTrafficRegionDetails(uint inRegionNumber)
		{
			SCTrafficRegion details = null;
			
			if(mTrafficRegionDetailsMap.ContainsKey(inRegionNumber))
			{
				details = mTrafficRegionDetailsMap[inRegionNumber] as SCTrafficRegion;
			}
			
			return details;
		}
	}
}
