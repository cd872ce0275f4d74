/*
 * Loads audio source settings from a parsed JSON list into one shared singleton list and looks
 * them up by audio id. Lookups only find entries that InitFromJSON has already added.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCAudioConfigManager
	{
		private static readonly SCAudioConfigManager instance = new SCAudioConfigManager();
		private List<SCAudioSourceInfo>  mAudioSourceInfo;

		public SCAudioConfigManager() 
		{
			mAudioSourceInfo = new List< SCAudioSourceInfo > ();
		}

		public static SCAudioConfigManager Instance
		{
			get { return instance; }
		}
		
		~SCAudioConfigManager()
		{
		}
		
		public void InitFromJSON(List<object> inJsonValue)
		{
			if (inJsonValue != null)
			{
				for (int j = 0; j < inJsonValue.Count; j++)
				{
					Dictionary<string, object> dict = inJsonValue[j] as Dictionary<string, object>;
					SCAudioSourceInfo info;
					info = new SCAudioSourceInfo();
					// Each field gets a default first, so keys missing from the JSON leave zero,
					// empty or false values.
					info.mAudioId = 0;
					info.mFileName = string.Empty;
					info.mShouldLoop = false;
					info.mReferenceDist = 0;
					info.mMaxDist = 0;
					info.mRollOffFactor = 0.0f;
					info.mPitch = 0.0f;
					info.mGain = 0.0f;

					if (dict.ContainsKey("aud_id"))
					{
						info.mAudioId = System.Convert.ToInt32(dict["aud_id"]);
					}
					if (dict.ContainsKey("file_nam"))
					{
						info.mFileName = dict["file_nam"] as string;
					}
					if (dict.ContainsKey("loop"))
					{
						// Looping is stored as a number: any positive value such as 1 turns it on,
						// and 0 or a negative value leaves it off.
						info.mShouldLoop = System.Convert.ToInt32(dict["loop"]) > 0 ;
					}
					if (dict.ContainsKey("ref_dist"))
					{
						info.mReferenceDist = System.Convert.ToInt32(dict["ref_dist"]);
					}
					if (dict.ContainsKey("max_dist"))
					{
						info.mMaxDist = System.Convert.ToInt32(dict["max_dist"]);
					}
					if (dict.ContainsKey("rolloff_fact"))
					{
						info.mRollOffFactor = (float) System.Convert.ToDouble(dict["rolloff_fact"]);
					}
					if (dict.ContainsKey("pitch"))
					{
						info.mPitch = (float) System.Convert.ToDouble(dict["pitch"]);
					}
					if (dict.ContainsKey("gain"))
					{
						info.mGain = (float) System.Convert.ToDouble(dict["gain"]);
					}
					
					// The list is never cleared, so a second call adds its entries after the first
					// batch.
					mAudioSourceInfo.Add( info );
				}
			}
		}

		public SCAudioSourceInfo GetSourceAudioInfoForId(int inId)
		{
			SCAudioSourceInfo info;
			// Returned when no id matches, so callers get a fresh object instead of null. With
			// duplicate ids, the first loaded entry wins.
			info = new SCAudioSourceInfo();

			for (int i = 0; i < mAudioSourceInfo.Count; i++)
			{
				if (mAudioSourceInfo[i].mAudioId == inId)
				{
					info = mAudioSourceInfo[i];
					break;
				}
			}

			return info;
		}
	}
}
