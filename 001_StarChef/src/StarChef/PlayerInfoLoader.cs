/*
 * Fills a profile image, either a UI Image or a CRenderElement, and a name label for one player.
 * The picture comes from Facebook, Game Center, a bot image or a default photo. Callers normally
 * use the static LoadPlayerInfo helpers, which find or add the component, store the ids through
 * SetPlayerInfo, and load immediately with network requests allowed. A deferred load only sets
 * m_NeedsToLoadInfos, and Update performs it on the next frame with the stored flags. The
 * picture-loaded callbacks schedule such a deferred reload once the texture is cached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace StarChef
{
	[DisallowMultipleComponent]
	public class PlayerInfoLoader : MonoBehaviour {
		public Image m_ProfileImage;
		public Text m_ProfileNameText;
		public Neuron.CRenderElement m_ProfileImageElement;
		
		/// <summary>
		/// Source switches keep the values from the last LoadPlayerInfo call; Update and the
		/// picture callbacks pass them back in.
		/// </summary>
		private bool m_LoadFBInfo = true;
		public bool loadFBInfo {get{return m_LoadFBInfo;}}

		private bool m_LoadGCInfo = true;
		public bool loadGCInfo {get{return m_LoadGCInfo;}}

		private bool m_LoadDefaultInfo = true;
		public bool loadDefaultInfo {get{return m_LoadDefaultInfo;}}

		/// <summary>
		/// True until an immediate load completes, so Update performs a first load even if nobody
		/// calls LoadPlayerInfo. Start also checks it to decide whether to show placeholders.
		/// </summary>
		private bool m_NeedsToLoadInfos = true;
		/// <summary>
		/// Only the static helpers pass true here. The reloads from Update and the callbacks pass
		/// false, so they never start new requests.
		/// </summary>
		private bool m_ShouldRequestInfos = false;
		
		private string m_UniqueId = string.Empty;
		public string uniqueId {
			get {return m_UniqueId;}
			set {m_UniqueId = value;}
		}
		
		private string m_FBId = string.Empty;
		public string fbId {
			get {return m_FBId;}
			set {m_FBId = value;}
		}
		
		private string m_GCId = string.Empty;
		public string gcId {
			get {return m_GCId;}
			set {m_GCId = value;}
		}
		
		private string m_RestaurantName;
		public string restaurantName {
			get {return m_RestaurantName;}
			set {m_RestaurantName = value;}
		}
		
		/// <summary>
		/// Instances are created with AddComponent, as the static helpers do.
		/// </summary>
		private PlayerInfoLoader()
		{
		}
		
		#region Initial Setup
		/// <summary>
		/// Only stores values; nothing is displayed until a load runs.
		/// </summary>
		public void SetPlayerInfo(string inUniqueId, string inFBId, string inGCId, string inRestaurantName)
		{
			m_UniqueId = inUniqueId;
			m_FBId = inFBId;
			m_GCId = inGCId;
			m_RestaurantName = inRestaurantName;
		}
		#endregion
		
		#region Loading
		/// <summary>
		/// With inLoadImmediately false, this only records the flags and marks a load as pending
		/// for Update.
		/// </summary>
		public void LoadPlayerInfo(bool inLoadFBInfo, bool inLoadGCInfo, bool inLoadDefaultInfo, bool inLoadImmediately, bool inShouldRequestInfos)
		{
			m_LoadFBInfo = inLoadFBInfo;
			m_LoadGCInfo = inLoadGCInfo;
			m_LoadDefaultInfo = inLoadDefaultInfo;
			m_ShouldRequestInfos = inShouldRequestInfos;
			
			if(inLoadImmediately)
			{
				string nameString = string.Empty;
				// Picture resolution is skipped when neither image target is set, but the name is
				// still resolved below.
				if(m_ProfileImage != null || m_ProfileImageElement != null)
				{
					Sprite currentSprite = null;
					
					Sprite newSprite = null;
					if(m_ProfileImage != null)
					{
						currentSprite = m_ProfileImage.sprite;
					}
					else if(m_ProfileImageElement != null)
					{
						currentSprite = m_ProfileImageElement.CurrentSprite();
					}

					// Bot ids skip all social lookups and get the gusteau image.
					if(SCBotConfigManager.Instance().CheckIsBotId(m_UniqueId) == false)
					{
						SCFriendInfo theFriend = SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(m_UniqueId);
						if(m_LoadFBInfo && !string.IsNullOrEmpty(m_FBId))
						{	
							// A sprite named after the Facebook id is treated as already showing
							// this player's picture. It is kept, and no request is made.
							if(currentSprite != null && currentSprite.name == m_FBId)
							{
								newSprite = currentSprite;
								string fbName = CFacebookHandler.SharedManager().GetProfileNameFromID(m_FBId);
								// The Facebook name is used only for a Facebook friend, the
								// signed-in Facebook user, or the locally stored player id.
								// Otherwise the name falls back below.
								if(!string.IsNullOrEmpty(fbName) && (theFriend != null && theFriend.mIsFBFriend ||
								   CFacebookHandler.SharedManager().GetUserID() == m_FBId ||
								   SCUIDManager.Instance.GetUIDFromStore() == m_UniqueId))
								{
									nameString = fbName;
								}
							}
							else
							{
								// A cached picture is used at once. If its name is still missing
								// and requests are allowed, a user request is started without a
								// callback.
								newSprite = CFacebookHandler.SharedManager().GetProfilePictureSpriteFromID(m_FBId);
								if(newSprite != null)
								{
									string fbName = CFacebookHandler.SharedManager().GetProfileNameFromID(m_FBId);
									if(!string.IsNullOrEmpty(fbName))
									{
										if(theFriend != null && theFriend.mIsFBFriend ||
                                            CFacebookHandler.SharedManager().GetUserID() == m_FBId ||
										   SCUIDManager.Instance.GetUIDFromStore() == m_UniqueId)
										{
											nameString = fbName;
										}
									}
									else if(m_ShouldRequestInfos)
									{
										CFacebookHandler.SharedManager().StartRequestForUser(m_FBId, null, null);
									}
								}
								else if(m_ShouldRequestInfos)
								{
									// With no cached picture, both the picture and the user are
									// requested; only the picture request reports back, through
									// FBProfilePictureDidLoad.
									CFacebookHandler.SharedManager().StartRequestForProfilePicture(m_FBId, new Neuron.CSelectorWithParam(FBProfilePictureDidLoad), null);
									CFacebookHandler.SharedManager().StartRequestForUser(m_FBId, null, null);
								}
							}
						}
						
						// Game Center is tried only when Facebook produced no sprite. The same
						// reuse, name and request rules apply, except that the Game Center
						// profile's isFriend also qualifies.
						if(m_LoadGCInfo && newSprite == null && !string.IsNullOrEmpty(m_GCId))
						{
							if(currentSprite != null && currentSprite.name == m_GCId)
							{
								newSprite = currentSprite;
								string gcName = SCGameCenterManager.Instance.GetPlayerDisplayNameFromID(m_GCId);
								IUserProfile gcFriend = SCGameCenterManager.Instance.GetUserProfileWithID(m_GCId);
								if(!string.IsNullOrEmpty(gcName) && (theFriend != null && theFriend.mIsGCFriend ||
								   (gcFriend != null && gcFriend.isFriend ||
								 SCUIDManager.Instance.GetUIDFromStore() == m_UniqueId)))
								{
									nameString = gcName;
								}
							}
							else
							{
								newSprite = SCGameCenterManager.Instance.GetPlayerPhotoSpriteFromID(m_GCId);
								if(newSprite != null)
								{
									string gcName = SCGameCenterManager.Instance.GetPlayerDisplayNameFromID(m_GCId);
									IUserProfile gcFriend = SCGameCenterManager.Instance.GetUserProfileWithID(m_GCId);
									if(!string.IsNullOrEmpty(gcName))
									{
										if(theFriend != null && theFriend.mIsGCFriend ||
										   (gcFriend != null && gcFriend.isFriend ||
										 SCUIDManager.Instance.GetUIDFromStore() == m_UniqueId))
										{
											nameString = gcName;
										}
									}
									else if(m_ShouldRequestInfos)
									{
										SCGameCenterManager.Instance.StartRequestForUser(m_GCId, new Neuron.CSelectorWithParam(GCProfilePictureDidLoad));
									}
								}
								else if(m_ShouldRequestInfos)
								{
									SCGameCenterManager.Instance.StartRequestForUser(m_GCId, new Neuron.CSelectorWithParam(GCProfilePictureDidLoad));
								}
							}					
						}
						
						if(newSprite != null)
						{
							// Comparing names avoids reassigning the same picture. When both
							// targets exist, the element is updated only if the Image already
							// shows a sprite of that name.
							if(m_ProfileImage != null && (m_ProfileImage.sprite == null || newSprite.name != m_ProfileImage.sprite.name))
							{
								m_ProfileImage.sprite = newSprite;
							}
							else if(m_ProfileImageElement != null)
							{
								if(m_ProfileImageElement.CurrentSprite() == null || newSprite.name != m_ProfileImageElement.CurrentSprite().name)
								{
									m_ProfileImageElement.UseSprite(newSprite);
								}
							}
						}
						else if(m_LoadDefaultInfo)
						{
							// The default photo is loaded only when the Image's sprite name lacks
							// default_photo. The element branch runs when there is no Image or the
							// Image already shows it.
							if(m_ProfileImage != null && (m_ProfileImage.sprite == null || !m_ProfileImage.sprite.name.Contains("default_photo")))
							{
								UIUtilities.FillImage(m_ProfileImage, "assets/images/ui_graphics/social_scene/default_photo.png", null, "gen_texture/", true);
							}
							else if(m_ProfileImageElement != null)
							{
								List<string> newImageList = new List<string>();
								newImageList.Add("assets/images/ui_graphics/social_scene/default_photo.png");
								m_ProfileImageElement.SetGraphics(newImageList);
							}
						}
					}
					else
					{
						if(m_ProfileImage != null && (m_ProfileImage.sprite == null || !m_ProfileImage.sprite.name.Contains("gusteau")))
						{
							UIUtilities.FillImage(m_ProfileImage, "assets/images/ui_graphics/social_scene/gusteau.png", null, "gen_texture/", true);
						}
						else
						{
							if(m_ProfileImageElement != null)
							{
								List<string> newImageList = new List<string>();
								newImageList.Add("assets/images/ui_graphics/social_scene/gusteau.png");
								m_ProfileImageElement.SetGraphics(newImageList);
							}
						}
					}
				}
				
				// The restaurant name is the fallback whenever no social name qualified, bots
				// included. With default info off, the label may stay unchanged.
				if(m_LoadDefaultInfo && string.IsNullOrEmpty(nameString))
				{
					nameString = m_RestaurantName;
				}
				
				if(m_ProfileNameText != null && !string.IsNullOrEmpty(nameString))
				{
					nameString = SCUtilities.MakeFriendNameShort(nameString);
					// The text is replaced only when it differs, after a DynamicTextImage is
					// attached to the label.
					if(nameString != null && m_ProfileNameText.text != nameString) 
					{
						DynamicTextImage.AddDynamicTextImageToText(m_ProfileNameText, 1, true);
						m_ProfileNameText.SetText(nameString);
					}
				}	
				
				m_NeedsToLoadInfos = false;
			}
			else
			{
				m_NeedsToLoadInfos = true;
			}			
		}
		
		/// <summary>
		/// Swaps in the default photo only over an existing non-default sprite; an empty Image
		/// stays empty, and the name label is untouched.
		/// </summary>
		public void SetDefaultInfo()
		{
			if(m_ProfileImage != null)
			{
				if(m_ProfileImage.sprite != null && !m_ProfileImage.sprite.name.Contains("default_photo"))
				{
					UIUtilities.FillImage(m_ProfileImage, "assets/images/ui_graphics/social_scene/default_photo.png", null, "gen_texture/", true);
				}
			}
		}
		#endregion
		
		#region Profile Picture Delegates
		public void FBProfilePictureDidLoad(System.Object inObject)
		{
			// Reloads only if the texture is now cached. The reload is deferred to Update through
			// the pending flag and issues no new requests.
			Texture2D theProfileSprite = CFacebookHandler.SharedManager().GetProfilePictureImageRefFromID(m_FBId);
			if(theProfileSprite != null)
			{
				LoadPlayerInfo(loadFBInfo, loadGCInfo,loadDefaultInfo, false, false);
			}
		}
		
		public void GCProfilePictureDidLoad(System.Object inObject)
		{
			Texture2D theProfileSprite = SCGameCenterManager.Instance.GetPlayerPhotoImageRefFromID(m_GCId);
			if(theProfileSprite != null)
			{
				LoadPlayerInfo(loadFBInfo, loadGCInfo,loadDefaultInfo, false, false);
			}
		}
		#endregion
		
		#region Unity Life Cycle Methods
		void Start () 
		{
			// Falls back to an Image and a Text on this GameObject when none were assigned.
			if(m_ProfileImage == null)
			{
				m_ProfileImage = GetComponent<Image>();
			}
	
			if(m_ProfileNameText == null)
			{
				m_ProfileNameText = GetComponent<Text>();
			}
			
			//Set Name and Profile to default if not trying to load
			if(m_NeedsToLoadInfos)
			{
				// While a load is pending, only an empty Image gets a placeholder; a sprite
				// already set is left for the pending load to judge.
				if(m_ProfileImage != null && m_ProfileImage.sprite == null)
				{
					if(SCBotConfigManager.Instance().CheckIsBotId(m_UniqueId) == false)
					{
						UIUtilities.FillImage(m_ProfileImage, "assets/images/ui_graphics/social_scene/default_photo.png", null, "gen_texture/", true);
					}
					else
					{
						UIUtilities.FillImage(m_ProfileImage, "assets/images/ui_graphics/social_scene/gusteau.png", null, "gen_texture/", true);
					}
				}
				
				if(m_ProfileNameText != null && !string.IsNullOrEmpty(m_RestaurantName))
				{
					m_ProfileNameText.SetText(m_RestaurantName);
				}
			}
		}
		
		void Update ()
		{
			if(m_NeedsToLoadInfos)
			{
				// Passing true clears the pending flag, so this runs once per deferred load, and
				// the final false keeps it from starting requests.
				LoadPlayerInfo(loadFBInfo, loadGCInfo,loadDefaultInfo, true, false);
			}
		}
		#endregion
		
		#region Static Loading
		//Destroying PlayerInfoLoader object will also remove delegate
		public void OnDestroy() {
			// A fresh delegate for the same method and instance compares equal to the one passed
			// with the picture request, since C# delegate equality goes by target and method.
			CFacebookHandler.SharedManager().RemoveProfilePictureDidCompleteSelector(new Neuron.CSelectorWithParam(FBProfilePictureDidLoad));
		}
		
		public static void LoadPlayerInfo(Image inProfileImage, Text inProfileNameText, string inGameId, string inFBId, string inGCId, string inRestaurantName)
		{
			if(inProfileImage != null)
			{   
				// The Image and Text references are set only on a newly added loader; an existing
				// loader keeps its earlier targets.
				PlayerInfoLoader profileInfoLoader = inProfileImage.gameObject.GetComponent<PlayerInfoLoader>();
				if(profileInfoLoader == null)
				{
					profileInfoLoader = inProfileImage.gameObject.AddComponent<PlayerInfoLoader>();
					profileInfoLoader.m_ProfileImage = inProfileImage;
					profileInfoLoader.m_ProfileNameText = inProfileNameText;
				}
				if(profileInfoLoader != null)
				{
					profileInfoLoader.SetPlayerInfo(inGameId, inFBId, inGCId, inRestaurantName);
					profileInfoLoader.LoadPlayerInfo(true, true, true, true, true);
				}
			}
		}
		
		public static void LoadPlayerInfo(Neuron.CRenderElement inProfileImageElement, string inGameId, string inFBId, string inGCId)
		{
			if(inProfileImageElement != null)
			{   
				PlayerInfoLoader profileInfoLoader = inProfileImageElement.gameObject.GetComponent<PlayerInfoLoader>();
				if(profileInfoLoader == null)
				{
					profileInfoLoader = inProfileImageElement.gameObject.AddComponent<PlayerInfoLoader>();
					profileInfoLoader.m_ProfileImageElement = inProfileImageElement;
				}
				if(profileInfoLoader != null)
				{
					// The element variant passes no restaurant name and sets no label, so no name
					// is shown unless a label was assigned elsewhere.
					profileInfoLoader.SetPlayerInfo(inGameId, inFBId, inGCId, string.Empty);
					profileInfoLoader.LoadPlayerInfo(true, true, true, true, true);
				}
			}
		}
		#endregion		
	}
}
