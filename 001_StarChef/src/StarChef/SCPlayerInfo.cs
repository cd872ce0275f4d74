/*
 * Holds a player's identifiers, level, star count, restaurant name and photo path, and moves them
 * to and from the string-keyed dictionaries used as JSON objects. LoadFromJson overwrites only the
 * fields whose keys are present, so absent keys keep whatever the constructor or Reset set.
 * SaveToJSONWriter writes the same short keys back, so a saved dictionary loads into an equal
 * object. The restaurant name is the only field transformed on the way: it is Base64-encoded then
 * URL-encoded on save, and decoded on load. FetchExtraInfos uses the Facebook id to ask the shared
 * CFacebookHandler for a profile name and picture it does not yet return.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// Player info.
	/// </summary>
	public class SCPlayerInfo
	{
		/****************************/
		/* CONSTRUCTORS / DESTRUCTOR*/
		/***************************/
		public SCPlayerInfo()
		{
			// Fields start as empty strings and zero rather than null, so SaveToJSONWriter can
			// read mRestaurantName.Length before any load.
			mGameID=string.Empty;
			mFBID=string.Empty;
			mGCID=string.Empty;
			mLevel=0;
			mStar=0;
			mRestaurantName=string.Empty;
			mPhotoPath=string.Empty;
		}//SCPlayerInfo()
		~SCPlayerInfo()
		{
			
		}//~SCPlayerInfo()
		
		/********************/
		/* PUBLIC METHODS	*/
		/*******************/
		public virtual void Reset()
		{
			// Restores the same defaults as the constructor, so one object can be cleared and
			// reused for another player before LoadFromJson.
			mGameID=string.Empty;
			mFBID=string.Empty;
			mGCID=string.Empty;
			mLevel=0;
			mStar=0;
			mRestaurantName=string.Empty;
			mPhotoPath=string.Empty;
		}//Reset()
		
		public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
		{
			// A null dictionary leaves every field unchanged.
			if(inJsonValue!=null)
			{
				if(inJsonValue.ContainsKey("gm_id"))
				{
					// `as string` yields null when the stored value is not a string, so a
					// non-string id is kept as null.
					mGameID=(inJsonValue["gm_id"] as string);
				}//if				

				if(inJsonValue.ContainsKey("fb_id"))
				{
					mFBID=(inJsonValue["fb_id"] as string);
				}//if
				
				if(inJsonValue.ContainsKey("gc_id"))
				{
					mGCID=(inJsonValue["gc_id"] as string);
				}//if

				if(inJsonValue.ContainsKey("lvl"))
				{
					// Convert.ToInt32 accepts whichever numeric type the JSON parser boxed; for
					// example, a boxed long 12 becomes 12.
					mLevel=System.Convert.ToInt32(inJsonValue["lvl"]);
				}//if

				if(inJsonValue.ContainsKey("str"))
				{
					mStar=System.Convert.ToInt32(inJsonValue["str"]);
				}//if
				
				// An absent r_nm_e key leaves encodedRNValue empty, and the current name is then
				// left untouched.
				string encodedRNValue=string.Empty;
				if(inJsonValue.ContainsKey("r_nm_e"))
				{
					encodedRNValue=(inJsonValue["r_nm_e"] as string);
				}//if
				if(encodedRNValue.Length>0)
				{
					try{
						// Decoding runs in the reverse order of SaveToJSONWriter: URL-decode
						// first, then Base64-decode. If that throws, the catch keeps the
						// URL-decoded text itself, so a name stored without Base64 still loads.
						mRestaurantName=SCUtilities.Base64Decode(SCUtilities.GetURLDecode(encodedRNValue));
					}
					catch(Exception inEx) 
					{
						mRestaurantName=SCUtilities.GetURLDecode(encodedRNValue);
					}
				}//if
				
				if(inJsonValue.ContainsKey("p_pt"))
				{
					mPhotoPath=(inJsonValue["p_pt"] as string);
				}//if
			}//if
		}//LoadFromJson(...)
		
	
		public virtual void StartSaveToJSONWriter(Dictionary<string, object> inJsonValue)
		{

			
		}//StartSaveToJSONWriter(...)
		
		public virtual void SaveToJSONWriter(Dictionary<string, object> inJsonValue)
		{
			// Dictionary.Add throws on a key already present, so the dictionary passed in must not
			// already hold any of these keys.
			inJsonValue.Add("gm_id", mGameID);	
			
			inJsonValue.Add("fb_id", mFBID);	

			inJsonValue.Add("gc_id", mGCID);
			
			inJsonValue.Add("lvl", mLevel);
			
			inJsonValue.Add("str", mStar);
			
			// An empty name writes no r_nm_e key, and LoadFromJson treats that as leaving the name
			// unchanged.
			if(mRestaurantName.Length>0)
			{
				string encodedRNValue;
				try{
					// The name is Base64-encoded first and then URL-encoded, the reverse of
					// LoadFromJson; if either step throws, the raw name is stored instead.
					encodedRNValue=SCUtilities.GetURLEncode(SCUtilities.Base64Encode(mRestaurantName));
				}
				catch(Exception inEx) 
				{
					encodedRNValue=mRestaurantName;
				}
				
				inJsonValue.Add("r_nm_e", encodedRNValue);
			}//if
			
			inJsonValue.Add("p_pt", mPhotoPath);
		}//SaveToJSONWriter(...)
		
		public virtual void EndSaveToJSONWriter(Dictionary<string, object> inJsonValue)
		{

			
		}//EndSaveToJSONWriter(...)

		public void SetGameID(string inID) {mGameID=inID;}//SetGameID(...)
		public string GetGameID() {return mGameID;}//GetGameID()

		public void SetFBID(string inID) {mFBID=inID;}//SetFBID(...)
		public string GetFBID() {return mFBID;}//GetFBID()

		public void SetGCID(string inID) {mGCID=inID;}//SetGCID(...)
		public string GetGCID() {return mGCID;}//GetGCID()
		
		public void SetLevel(int inLevel) {mLevel=inLevel;}//SetLevel(...)
		public int GetLevel() {return mLevel;}//GetLevel()
				
		public void SetStar(int inStars) {mStar=inStars;}//SetStar(...)
		public int GetStar() {return mStar;}//GetStar()
		
		public void SetRestaurantName(string inName) {mRestaurantName=inName;}//SetRestaurantName(...)
		public string GetRestaurantName() {return mRestaurantName;}//GetRestaurantName()
		
		public void SetPhotoPath(string inPath) {mPhotoPath=inPath;}//SetPhotoPath(...)
		public string GetPhotoPath() {return mPhotoPath;}//GetPhotoPath()	
		
		/// <summary>
		/// Starts Facebook requests only for the data the shared handler does not yet return, and
		/// does nothing when the Facebook id is null or empty.
		/// </summary>
		public void FetchExtraInfos()
		{
			if(!string.IsNullOrEmpty(this.GetFBID()))//We got a FBID, extra infos can be gathered through Facebook API
			{
				// An empty profile name from the handler starts a user request, passing null for
				// the two remaining arguments.
				if(CFacebookHandler.SharedManager().GetProfileNameFromID(this.GetFBID()).Length==0)
				{
					CFacebookHandler.SharedManager().StartRequestForUser(this.GetFBID(), null, null);
				}//if
				
				// A null picture reference starts a profile-picture request in the same way.
				if(CFacebookHandler.SharedManager().GetProfilePictureImageRefFromID(this.GetFBID())==null)
				{	
					CFacebookHandler.SharedManager().StartRequestForProfilePicture(this.GetFBID(), null, null);
				}//if
			}//if
		}//FetchExtraInfos()

				
		/********************/
		/* PROTECTED MEMBERS*/
		/*******************/	
		protected string mGameID;
		protected string mFBID;
		protected string mGCID;

		protected string mRestaurantName;
		protected string mPhotoPath;

		/// <summary>
		/// Level and star count come from the lvl and str keys and default to zero.
		/// </summary>
		protected int mLevel;
		protected int mStar;
		
	}//SCPlayerInfo
	
}//namespace
