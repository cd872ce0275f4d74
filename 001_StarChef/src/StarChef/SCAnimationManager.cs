/*
 * Loads schema-driven animations onto render elements or Unity GameObjects, then retargets
 * selected child graphics by matching a substring in each child's first graphic path. Most
 * CRenderElement loaders follow one path: take the CRenderScene from the user interface scene,
 * call LoadAnimationForElement with a schema name and asset folder, set AlwaysPlay, then walk
 * GetSubElements and swap graphics. The mystery box loaders build a list of reward icon paths from
 * daily-login and chef hats config and spread it across icon slots. The collection methods also
 * change game state (stock, ingredients, recipes) and fly a temporary element to a target, whose
 * end callback removes it. StartListItemAnimation staggers fade-ins across list items, and apart
 * from the static instance the class keeps no state of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Singleton that holds no fields besides its static instance; every method works on the
	/// element it is given plus other managers reached through their own Instance accessors.
	/// </summary>
	public class SCAnimationManager
	{
		//=========================================
		//	Static
		//=========================================
		static readonly SCAnimationManager instance = new SCAnimationManager();

		public static SCAnimationManager Instance
		{
			get { return instance; }
		}

		public SCAnimationManager()
		{

		}

		~SCAnimationManager()
		{

		}

		/// <summary>
		/// Loads the looping "ui/booster_active_anim" schema onto inEle. inIconPath is read with
		/// Length, so it must not be null; pass an empty string to keep the schema's default icon.
		/// </summary>
		public CAnimatorHelper LoadBoosterAnimation(CRenderElement inEle, string inIconPath)
		{
            var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
            // The bool in this position is the loop flag, as the shouldLoop parameter of
            // LoadCommunityContributionAnimation shows; true here makes the booster animation
            // repeat. The returned helper is used without a null check.
            var ele = SCSchemaManager.Instance.LoadAnimationForElement(inEle, scene, "ui/booster_active_anim", string.Empty, "assets/images/ui_graphics/in_app_scene", true, 1, null);
            ele.AlwaysPlay = true;

            // Only the first sub-element whose first graphic contains "cook_half_time.png" is
            // swapped; the break stops the search after one match.
            if (inIconPath.Length > 0)
            {
                var eleList = inEle.GetSubElements();
                for (int i = 0; i < eleList.Count; i++)
                {
                    var subEle = eleList[i];
                    if (subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].IndexOf("cook_half_time.png") != -1)
                    {
                        // The new graphics array holds the icon path followed by a null entry, the
                        // same two-slot shape used for most single-image swaps in this file.
                        subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { inIconPath, null }));
                        break;
                    }
                }
            }

            return ele;
		}

        /// <summary>
        /// Loads the looping "ui/booster_magic_anim" schema and points its icon and glow children
        /// at fixed asset paths, whatever folder the schema itself named.
        /// </summary>
        public CAnimatorHelper LoadBoosterMagicAnimation(CRenderElement inEle)
        {
            var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
            var ele = SCSchemaManager.Instance.LoadAnimationForElement(inEle, scene, "ui/booster_magic_anim", string.Empty, "assets/images/ui_graphics/in_app_scene", true, 1, null);
            ele.AlwaysPlay = true;

            // Unlike LoadBoosterAnimation there is no break, so every sub-element that matches
            // either marker is rewritten.
            var eleList = inEle.GetSubElements();
            for (int i = 0; i < eleList.Count; i++)
            {
                var subEle = eleList[i];
                if (subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].IndexOf("booster_icon.png") != -1)
                {
                    subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { "assets/images/ui_graphics/common/booster_icon.png", null }));
                }
                else if (subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].IndexOf("star_glow.png") != -1)
                {
                    subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { "assets/images/ui_graphics/level_up/star_glow.png", null }));
                }
            }

            return ele;
        }

		/// <summary>
		/// Loads the revolving mystery box animation and fills its "attribute_boost_icon" slots
		/// with icons for the rewards the player can win today. Returns null and does nothing when
		/// inEle is null.
		/// </summary>
		public CAnimatorHelper LoadMysteryBoxAnimation(CRenderElement inEle)
		{
            CAnimatorHelper aniEle = null;
			if (inEle != null)
			{
                var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
                aniEle = SCSchemaManager.Instance.LoadAnimationForElement(inEle, scene, "ui/mystery_revolve_anim", string.Empty, "assets/images/ui_graphics/social_scene", true, 1, null);
                aniEle.AlwaysPlay = true;

                List<string> icons = new List<string>();

				// The consecutive login count selects the day's reward definition, and the current
				// level selects the chef hats reward within it.
				int dayCount = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount();
				var rewardInfo = SCDailyLoginConfigManager.Instance.GetMysteryRewardInfoForDay(dayCount);

				int level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();

                // With no reward info for the day, the list still gets the generic booster icons
                // below, so slots are rarely left empty.
                if (rewardInfo != null)
				{
					// Any cash reward ID adds a single cash icon, however many IDs there are.
					if (rewardInfo.GetCashRewardIDs().Count > 0)
					{
						// Cash
						icons.Add("assets/images/ui_graphics/in_app_scene/cash_bonus.png");
					}

					// Booster Packs
					for (int i = 0; i < rewardInfo.GetBoosterPackIDs().Count; ++i)
					{
						var boosterInfo = SCDailyLoginConfigManager.Instance.GetMysteryBoosterPackInfoWithID(rewardInfo.GetBoosterPackIDs()[i]);
						if (boosterInfo != null)
						{
							// Each icon path is added at most once, so two booster packs sharing
							// an icon take one slot.
							if (!icons.Contains(boosterInfo.GetIconPath()))
							{	
								icons.Add(boosterInfo.GetIconPath());
							}
						}
					}
						
					// Chef hat icons come from the reward tied to the current level, and only
					// items with a positive amount contribute an icon.
					var chefHatsRewardProbabilityInfo = rewardInfo.GetChefHatsRewardProbabilityInfoForLevel(level);
					if (chefHatsRewardProbabilityInfo != null)
					{	
						var rewardInfoFromSContainer = SCChefHatsConfigManager.Instance.GetChefHatsRewardInfoWithId(chefHatsRewardProbabilityInfo.GetRewardId());
						
						if (rewardInfoFromSContainer != null)
						{	
							var itemInfoList = rewardInfoFromSContainer.GetRewardItemInfos();
							for (int i = 0; i < itemInfoList.Count; ++i)
							{
								if (itemInfoList[i].GetAmount() > 0)
								{
									var chefHatsInfoFromSContainer = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(itemInfoList[i].GetId());
									if (chefHatsInfoFromSContainer != null)
									{
										if (!icons.Contains(chefHatsInfoFromSContainer.GetIconPath()))
										{	
											icons.Add(chefHatsInfoFromSContainer.GetIconPath());
										}
									}
								}
							}
						}
					}

					// Only the reward icons are shuffled. The filler icons appended below stay in
					// pack order after them, so real rewards take the first slots.
					random_shuffle(icons);
				}

				// Adds the icon of each booster pack 1 to 6 that is non-empty and not already
				// listed. Example: rewards give [cash, hatA] and only packs 1 to 3 have icons, so
				// the list becomes [shuffled cash/hatA, b1, b2, b3], five entries.
				for (int i = 1; i < 7; i ++ )
				{
					string boosterIcon = SCBoosterPackInfo.GetIconPath(i);
					if (boosterIcon.Length > 0 && !icons.Contains(boosterIcon)) 
					{
						icons.Add (boosterIcon);
					}
				}

				// k is the next unused icon. Slots are filled in sub-element order, so with seven
				// slots and five icons the first five get icons in list order and the last two get
				// random picks.
				var eleList = inEle.GetSubElements ();
				int k = 0;

				for (int i = 0; i < eleList.Count; i++) 
				{
					var subEle = eleList [i];

					if (subEle.GetGraphics ().Count > 0 && subEle.GetGraphics () [0].IndexOf ("attribute_boost_icon") != -1) 
					{
						// An empty list can only happen when there is no reward and every pack
						// icon is empty; the slot is then cleared, made transparent and hidden.
						if (icons.Count == 0) 
						{
							subEle.ClearGraphics ();
							subEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
							subEle.SetIsVisible (false);
						}
						else 
						{
							// The slot's original graphic path is kept before it is overwritten,
							// so later children showing the same original image can be matched.
							var name = subEle.GetGraphics () [0];
							string imageName;
							if (k < icons.Count) 
							{
								imageName = icons [k++];
							}
							else
							{
								// The int overload of Random.Range excludes its maximum, so the
								// index runs from 0 to Count - 1.
								imageName = icons [Random.Range (0, icons.Count)];
							}

							subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { imageName, null }));

							// Later sub-elements sharing the slot's original path get the same
							// icon. After that their first graphic is the icon path, so the outer
							// loop treats them as new slots only if that path itself contains
							// "attribute_boost_icon".
							for (int j = i + 1; j < eleList.Count; j++) 
							{
								if (eleList[j].GetGraphics().Count > 0 && name == eleList[j].GetGraphics()[0])
								{
									eleList[j].SetGraphics(SCUtilities.GetStringArray(new string[] { imageName, null }));
								}
							}
						}
					}
				}
			}

            return aniEle;
		}

		/// <summary>
		/// GameObject version of the mystery box loader. It builds the same icon set, but inserts
		/// each icon at a random position while building instead of shuffling afterwards, and it
		/// matches slots by GameObject name rather than by graphic path.
		/// </summary>
		public void LoadMysteryBoxAnimation(GameObject inEle)
		{
			if (inEle != null)
			{
                // The animation object returned by AnimationManager is not kept; this overload
                // returns nothing.
                AnimationManager.Instance().LoadAnimationForElement(inEle, "ui/mystery_revolve_anim", null, null, true, 1, null);

				int dayCount = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount();
				var rewardInfo = SCDailyLoginConfigManager.Instance.GetMysteryRewardInfoForDay(dayCount);
				int level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				List<string> icons = new List<string>();

                if (rewardInfo != null)
				{	
					if (rewardInfo.GetCashRewardIDs().Count > 0)
					{	
                        // Cash
						icons.Add("assets/images/ui_graphics/in_app_scene/cash_bonus.png");
					}
					
					for (int i = 0; i < rewardInfo.GetBoosterPackIDs().Count; ++i)
					{	
						var boosterInfo = SCDailyLoginConfigManager.Instance.GetMysteryBoosterPackInfoWithID(rewardInfo.GetBoosterPackIDs()[i]);
						if (boosterInfo != null)
						{
							if (!icons.Contains(boosterInfo.GetIconPath()))
							{	
								// Random.Range(0, icons.Count) excludes its maximum, so each
								// insert lands at index 0 to Count - 1. On an empty list both
								// bounds are 0, and the item goes to index 0.
								icons.Insert(Random.Range(0, icons.Count), boosterInfo.GetIconPath());
							}
						}
					}
					
					var chefHatsRewardProbabilityInfo = rewardInfo.GetChefHatsRewardProbabilityInfoForLevel(level);
					if (chefHatsRewardProbabilityInfo != null)
					{
						var rewardInfoFromSContainer = SCChefHatsConfigManager.Instance.GetChefHatsRewardInfoWithId(chefHatsRewardProbabilityInfo.GetRewardId());
						
						if (rewardInfoFromSContainer != null)
						{	
							var itemInfoList = rewardInfoFromSContainer.GetRewardItemInfos();
							for (int i = 0; i < itemInfoList.Count; ++i)
							{	
								if (itemInfoList[i].GetAmount() > 0)
								{
									var chefHatsInfoFromSContainer = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(itemInfoList[i].GetId());
									if (chefHatsInfoFromSContainer != null)
									{
										if (!icons.Contains(chefHatsInfoFromSContainer.GetIconPath()))
										{	
											icons.Insert(Random.Range(0, icons.Count), chefHatsInfoFromSContainer.GetIconPath());
										}
									}
								}
							}
						}
					}
				}

				for (int i = 1; i < 7; i ++ )
				{	
					string boosterIcon = SCBoosterPackInfo.GetIconPath(i);
					// Uses IsNullOrEmpty, so a null pack icon is skipped here, whereas the
					// CRenderElement version calls Length.
					if (!string.IsNullOrEmpty(boosterIcon) && !icons.Contains(boosterIcon)) 
					{
						icons.Insert(Random.Range(0, icons.Count), boosterIcon);
					}
				}

				// Slots live under the first child of inEle. Nothing is retargeted when there are
				// no icons or inEle has no children.
				if (icons.Count > 0 && inEle.transform.childCount > 0)
				{
					var uIRoot = inEle.transform.GetChild(0).gameObject;
					// Only the first half of the root's children are treated as slot candidates,
					// while the copy loop below searches every later child. Example: 8 children
					// give len 4, so slots 0 to 3 are checked and matches are sought among
					// children 1 to 7.
					var len = uIRoot.transform.childCount / 2;
					int k = 0;

					for (int i = 0; i < len; i++) 
					{
						var subGameObject = uIRoot.transform.GetChild(i).gameObject;

						if (subGameObject.name.Contains("attribute_boost_icon")) 
						{
							string imageName;
							string name = subGameObject.name;
							// The name is known to contain "attribute_boost_icon", so end is at
							// least 0 and always below Length. The Substring strips whatever
							// precedes "attribute", e.g. "3_attribute_boost_icon_01" becomes
							// "attribute_boost_icon_01".
							var end = name.IndexOf("attribute");
							if (end < name.Length) 
							{
								name = name.Substring(end);
							}
							if (k < icons.Count) 
							{
								imageName = icons [k++];
							}
							else
							{
								imageName = icons [Random.Range (0, icons.Count)];
							}
							// GetComponentInChildren also checks subGameObject itself.
							// ReferenceEquals compares the raw reference and skips
							// UnityEngine.Object's overloaded equality.
							Image image = subGameObject.GetComponentInChildren<Image> ();
							if (!ReferenceEquals (image, null)) 
							{
								image.SetGraphics (imageName);
							}

							// Any later child whose name contains the trimmed slot name shows the
							// same image, mirroring the duplicate pass in the CRenderElement
							// version.
							for (int j = i + 1; j < uIRoot.transform.childCount; j++) 
							{
								GameObject subGO = uIRoot.transform.GetChild (j).gameObject;
								if (subGO.name.Contains(name)) 
								{
									image = subGO.GetComponentInChildren<Image> ();
									if (!ReferenceEquals (image, null)) 
									{
										image.SetGraphics (imageName);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads the non-looping gift unwrap animation with inDidEndSel as its end callback, then
		/// re-roots three kinds of child graphics into other asset folders.
		/// </summary>
		public CAnimatorHelper LoadMysteryBoxUnwrapAnimation(CRenderElement inEle, AniamtionSelector inDidEndSel)
		{
            CAnimatorHelper aniEle = null;
			if (inEle != null)
			{
                var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
                aniEle = SCSchemaManager.Instance.LoadAnimationForElement(inEle, scene, "ui/mystery_gift_unwrap_anim", string.Empty, "assets/images/particles", false, 1, inDidEndSel);
                aniEle.AlwaysPlay = true;

                var eleList = inEle.GetSubElements();
				for (int i = 0; i < eleList.Count; i++) 
				{
					var subEle = eleList [i];
                    if (subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].IndexOf("special_mystery_box") != -1)
                    {
                        // Keeps only the file name after the last "/" and prefixes a new folder,
                        // e.g. "a/b/special_mystery_box_01.png" becomes
                        // "assets/images/terrain/special_mystery_box_01.png". With no "/",
                        // LastIndexOf gives -1, so the whole string is kept.
                        var downState = subEle.GetGraphics()[0];
                        var index = downState.LastIndexOf("/");
                        downState = downState.Substring(index + 1, downState.Length - (index + 1));
                        downState = "assets/images/terrain/" + downState;
                        // The replacement array has a single entry with no trailing null, so any
                        // further graphics the child had are dropped.
                        subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { downState }));
                    }
                    else if (subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].IndexOf("candle_glow") != -1)
                    {
                        var downState = subEle.GetGraphics()[0];
                        var index = downState.LastIndexOf("/");
                        downState = downState.Substring(index + 1, downState.Length - (index + 1));
                        downState = "assets/images/decorative/tables/" + downState;
                        subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { downState }));
                    }
                    else if (subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].IndexOf("star_particle_") != -1)
                    {
                        var downState = subEle.GetGraphics()[0];
                        var index = downState.LastIndexOf("/");
                        downState = downState.Substring(index + 1, downState.Length - (index + 1));
                        downState = "assets/images/particles/" + downState;
                        subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { downState }));
                    }
				}
			}

            return aniEle;
		}

        /// <summary>
        /// Always returns null, because the animation created by AnimationManager is not kept.
        /// Completion can only be observed through inDidEndSel.
        /// </summary>
        public CAnimatorHelper LoadMysteryBoxUnwrapAnimation(GameObject inGameObject, AnimationDidEndSelector inDidEndSel)
        {
            CAnimatorHelper aniEle = null;

            if (inGameObject != null)
            {
                AnimationManager.Instance().LoadAnimationForElement(inGameObject, "ui/mystery_gift_unwrap_anim", null, null, false, 1, inDidEndSel);
            }

            return aniEle;
        }

		/// <summary>
		/// Plays a one-shot fortune animation and replaces each "attribute_cash_01" child with a
		/// score badge that shows inIconPath and the deducted amount. Returns null when inEle is
		/// null.
		/// </summary>
		public CAnimatorHelper LoadFortuneGuyHatCurrencyCollectionAnimation(CRenderElement inEle, string inSchemaName, string inAssetPath, string inIconPath, int inAmount, AniamtionSelector inDidEndSel)
		{
			CAnimatorHelper aniEle = null;
			if (inEle != null) 
			{
                var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
                aniEle = SCSchemaManager.Instance.LoadAnimationForElement(inEle, scene, inSchemaName, string.Empty, inAssetPath, false, 1, inDidEndSel);
                // Refreshes the child list after the schema load so that GetSubElements below sees
                // the newly created children.
                inEle.UpdateChildList(null, null);

                aniEle.AlwaysPlay = true;

				var eleList = inEle.GetSubElements();

				for (int i = 0; i < eleList.Count; i++) 
				{
					var subEle = eleList [i];
					if (subEle.GetGraphics().Count > 0 && (subEle.GetGraphics()[0].IndexOf ("attribute_cash_01") != -1)) 
					{
						// The cash child becomes transparent and loses its children, so only the
						// badge built below shows in its place.
						subEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
						subEle.RemoveAllChilds (false);
						
						// The cloned element receives the "main_ui/attribute_fortune_hut_consumed"
						// scene schema after it has been parented, and its own graphics are then
						// cleared so that only the schema's children render.
						var score = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                        subEle.AddChild(score, false);
						
						SCSchemaManager.Instance.LoadSceneSchemaForElement(score, scene, "main_ui/attribute_fortune_hut_consumed");
                        score.UpdateChildList(null, null);
						score.ClearGraphics();
						score.SetColor(SCDefaults.SC_CLEAR_COLOR);
						score.SetZOrder(1.0f);
						
						// The container's scale of (1, -1) flips the badge vertically; other
						// inserted elements in this file use the same flip.
						score.m_Container.SetScaleValue(CGeometry.CPointMake(1, -1));
						
						// The clone is released right after being added to its parent, the pattern
						// this file follows for every element it creates and hands to a parent.
						score.Release();

						var frame = score.GetFrame();
						// Centers the badge in the slot using its unscaled size. Example: a 100x60
						// slot and an 80x40 badge give origin (10, 10).
						frame.origin.x = ((subEle.GetFrame().size.width - score.GetFrame().size.width) / 2);
						frame.origin.y = ((subEle.GetFrame().size.height - score.GetFrame().size.height) / 2);
                        score.SetFrame(frame, false);

						// Scales uniformly by the smaller of the width and height ratios so the
						// badge fits inside the slot. With the sizes above, 1.25 and 1.5 give 1.25
						// on both axes.
						var scale = CGeometry.CPointMake(subEle.GetFrame().size.width / score.GetFrame().size.width, subEle.GetFrame().size.height / score.GetFrame().size.height);
						if (scale.x < scale.y)
						{
							scale.y = scale.x;
						}
						else
						{
							scale.x = scale.y;
						}
						score.SetScaleValue(scale);

						// The schema's children tagged 6026 and 8026 are looked up without a null
						// check, so that schema must provide both.
						var cashIcon = score.ChildWithTag(6026, false);
						cashIcon.SetGraphics(SCUtilities.GetStringArray(new string[] { inIconPath, null }));
						
						var cash = score.ChildWithTag<CTextImageElement>(8026, false);
						SCTextConfigManager.Instance().ApplyConfigToTextElement(cash, "ftn_deduction_score");
						 
						// The amount is shown with a leading minus, e.g. 25 shows "-25".
						// SetIsNeedToUpdate makes the text element redraw.
						cash.SetText("-" + inAmount.ToString());
						cash.SetIsNeedToUpdate();
					}
				}
			}

			return aniEle;
		}

		/// <summary>
		/// Plays a one-shot fortune animation and puts inIconPath in the first graphic of every
		/// child whose first or second graphic contains "attribute_cash_01".
		/// </summary>
		public CAnimatorHelper LoadFortuneGuyWearHatAnimation(CRenderElement inEle, string inSchemaName, string inAssetPath, string inIconPath, AniamtionSelector inDidEndSel)
		{
			CAnimatorHelper aniEle = null;
			if (inEle != null) 
			{
                var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
                aniEle = SCSchemaManager.Instance.LoadAnimationForElement(inEle, scene, inSchemaName, string.Empty, inAssetPath, false, 1, inDidEndSel);
                inEle.UpdateChildList(null, null);

                var eleList = inEle.GetSubElements();

                aniEle.AlwaysPlay = true;
				for (int i = 0; i < eleList.Count; i++) 
				{
					var subEle = eleList [i];
					if ((subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].IndexOf("attribute_cash_01") != -1) ||
					    (subEle.GetGraphics().Count > 1 && subEle.GetGraphics()[1].IndexOf("attribute_cash_01") != -1))
					{
						// The second entry keeps an existing graphic: old[1] when the child had
						// exactly two graphics, otherwise old[0]. Example: ["x",
						// "attribute_cash_01.png"] becomes [inIconPath, "attribute_cash_01.png"],
						// and a three-entry array keeps its first entry.
						subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { inIconPath, subEle.GetGraphics().Count == 2 ? subEle.GetGraphics()[1] : subEle.GetGraphics()[0] }));
						subEle.UpdateGameObejctComponentsBegin();
					}
				}
			}

			return aniEle;
		}

		/// <summary>
		/// Plays a one-shot reveal animation and fills the gift slots with the game entities listed
		/// in inEntityIds, flipping and re-anchoring each filled part.
		/// </summary>
		public CAnimatorHelper LoadFortuneGuyGiftsRevealAnimation(CRenderElement inEle, string inSchemaName, string inAssetPath, List<int> inEntityIds, AniamtionSelector inDidEndSel)
		{
			CAnimatorHelper aniEle = null;
			if (inEle != null) 
			{
                var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
                aniEle = SCSchemaManager.Instance.LoadAnimationForElement(inEle, scene, inSchemaName, string.Empty, inAssetPath, false, 1, inDidEndSel);
                aniEle.AlwaysPlay = true;

                inEle.UpdateChildList(null, null);
				var eleList = inEle.GetSubElements();
				// iconID indexes inEntityIds for second-kind slots. It starts at 1 and moves
				// forward after each second-kind slot that passes the count check, even when the
				// entity lookup returns null.
				int iconID = 1;
						
				for (int i = 0; i < eleList.Count; i++) 
				{
					var subEle = eleList [i];
					if (subEle.GetGraphics().Count > 0 && (subEle.GetGraphics()[0].IndexOf("attribute_gift_01") != -1 || subEle.GetGraphics()[0].IndexOf("attribute_gift_11") != -1))
					{
						// The first gift slot always shows inEntityIds[0] and does not move
						// iconID, so with two or more ids the second-kind slot starts at
						// index 1.
						if (inEntityIds.Count >= 1)
						{
							subEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
							subEle.RemoveAllChilds(false);
							
							var entity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityIds[0]);
							if (entity != null)
							{
								SCGameObjectManager.Instance.FillItemForElement(subEle, entity.GetEntityType(), (int)entity.GetEntityID(), true, true);
								subEle.SetInfo(entity);
								
								var subSubEleList = subEle.GetSubElements();
								for (int j = 0; j < subSubEleList.Count; j++) 
								{
									var subSubEle = subSubEleList [j];
									// Each part of the filled item gets its z order negated, its
									// origin reset to zero and its y scale negated. Its anchor x
									// then becomes minus half the width times the x scale, e.g.
									// width 40 and scale.x 1 give anchor (-20, 0).
									subSubEle.SetZOrder(-subSubEle.GetZorder());
									
									var frame = subSubEle.GetFrame();
									frame.origin = CGeometry.CPointZero;
                                    subSubEle.SetFrame(frame, false);
									
									var scale = subSubEle.GetScaleValue();
									scale.y = -scale.y;
									subSubEle.SetScaleValue(scale);
									
									subSubEle.SetAnchorPoint(CGeometry.CPointMake(-(frame.size.width / 2 ) * scale.x, 0));
								}
							}
						}
						
					}
					else if (subEle.GetGraphics().Count > 0 && (subEle.GetGraphics()[0].IndexOf("attribute_gift_02") != -1 || subEle.GetGraphics()[0].IndexOf("attribute_gift_12") != -1))
					{
						// Example: ids [A, B, C] and slots in the order _01, _02, _12 give A, B
						// and C, with iconID ending at 3.
						if (inEntityIds.Count >= 2)
						{
							subEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
							subEle.RemoveAllChilds(false);
							
							var entity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityIds[iconID]);
							if (entity != null)
							{
								SCGameObjectManager.Instance.FillItemForElement(subEle, entity.GetEntityType(), (int)entity.GetEntityID(), true, true);
								subEle.SetInfo(entity);
								
								var subSubEleList = subEle.GetSubElements();
								for (int j = 0; j < subSubEleList.Count; j++) 
								{
									var subSubEle = subSubEleList [j];
									subSubEle.SetZOrder(-subSubEle.GetZorder());
									
									var frame = subSubEle.GetFrame();
									frame.origin = CGeometry.CPointZero;
                                    subSubEle.SetFrame(frame, false);
									
									var scale = subSubEle.GetScaleValue();
									scale.y = -scale.y;
									subSubEle.SetScaleValue(scale);
									
									subSubEle.SetAnchorPoint(CGeometry.CPointMake(-(frame.size.width / 2 ) * scale.x, 0));
								}
							}
							iconID ++;
						}
						
					}
				}
			}
			
			return aniEle;
		}

        /// <summary>
        /// Plays the non-looping Spine happiness animation with inDidEndSel and points every
        /// "glow_02" child at the appliances glow image. There is no return value and nothing
        /// happens when inEle is null.
        /// </summary>
        public void LoadHappinessAnimation(CRenderElement inEle, AniamtionSelector inDidEndSel)
		{
            if (inEle != null)
			{
                var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
                SCSchemaManager.Instance.LoadSpineAnimationForElement(inEle, scene, "terrain/happiness_anim", string.Empty, false, 1, inDidEndSel);

                var eleList = inEle.GetSubElements();
				for (int i = 0; i < eleList.Count; i++) 
				{
					var subEle = eleList [i];
					if (subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].IndexOf ("glow_02") != -1) 
					{
                        subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { "assets/images/appliances/glow_02.png", null }));
					}
				}
			}
		}

		/// <summary>
		/// Loads the looping pool brooming animation and redirects every "dust_smoke" child to the
		/// particles folder. Returns null when inEle is null.
		/// </summary>
		public CAnimatorHelper LoadBroomAnimation(CRenderElement inEle)
		{
            CAnimatorHelper aniEle = null;
			if (inEle != null)
			{
                var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
                aniEle = SCSchemaManager.Instance.LoadAnimationForElement(inEle, scene, "terrain/pool_brooming_anim", string.Empty, "assets/images/terrain", true, 1, null);
                aniEle.AlwaysPlay = true;

                var eleList = inEle.GetSubElements();
				for (int i = 0; i < eleList.Count; i++) 
				{
					var subEle = eleList [i];
					if (subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].Contains ("dust_smoke")) 
					{
                        subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { "assets/images/particles/dust_smoke.png", null }));
					}
				}
			}

            return aniEle;
		}

        /// <summary>
        /// Plays the looping done-bounce animation on a holder child tagged 100 inside the
        /// control's render element. Repeated calls reuse that holder instead of stacking new ones.
        /// </summary>
        public CAnimatorHelper LoadDoneBounceAnimation(CCompositeControlElement inEle)
        {
            CAnimatorHelper aniEle = null;
            if (inEle != null)
            {
                // The holder takes the parent's frame moved to the origin, so it covers the parent
                // in the parent's own coordinates.
                var rect = inEle.renderElement.GetFrame();
                rect.origin = CGeometry.CPointZero;

                var compEle = inEle.renderElement.ChildWithTag(100);
                if (compEle == null) 
                {
                    compEle = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                    // A freshly cloned element may not have been started, so Start runs before its
                    // frame and tag are set.
                    if (!compEle.mIsStarted)
                    {
                        compEle.Start();
                    }
                    compEle.SetFrame(rect, false);
                    compEle.SetTag(100);

                    inEle.renderElement.AddChild(compEle, false);
                    compEle.Release();
                }
                // Removing tag 1027 before adding it again means repeated calls do not depend on
                // whether AddSubControlElementTag accepts duplicates.
                inEle.RemoveSubControlElementTag(1027);
                inEle.AddSubControlElementTag(1027);

                var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
                // The animation is loaded onto the holder, so the sub-element scan below looks at
                // the holder's children, not the control's.
                aniEle = SCSchemaManager.Instance.LoadAnimationForElement(compEle, scene, "ui/done_bounce_anim", string.Empty, "assets/images/ui_graphics/gameplay_scene", true, 1, null);
                aniEle.AlwaysPlay = true;
                var eleList = compEle.GetSubElements();
                for (int i = 0; i < eleList.Count; i++)
                {
                    var subEle = eleList[i];
                    if (subEle.GetGraphics().Count > 0)
                    {
                        if (subEle.GetGraphics()[0].IndexOf("reflect.png") != -1)
                        {
                            subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { "assets/images/ui_graphics/social_scene/reflect.png", null }));
                        }
                        else if (subEle.GetGraphics()[0].IndexOf("play_tuto_n.png") != -1)
                        {
                            // The tutorial play button gets two graphics, the "_n" image followed
                            // by the "_p" image.
                            subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { "assets/images/ui_graphics/gameplay_scene/play_tuto_n.png", "assets/images/ui_graphics/gameplay_scene/play_tuto_p.png", null }));
                        }
                    }
                }
            }
            return aniEle;
        }

		/// <summary>
		/// GameObject form of the done-bounce loader. It returns AnimationManager's element, or
		/// null when inEle is null.
		/// </summary>
		public AnimationElement LoadDoneBounceAnimation(GameObject inEle)
		{
			AnimationElement aniEle = null;
            if (inEle != null)
            {
                aniEle = AnimationManager.Instance().LoadAnimationForElement(inEle, "ui/done_bounce_anim", string.Empty, "assets/images/ui_graphics/gameplay_scene", true, 1, null);
            }

			return aniEle;
		}

		/// <summary>
		/// Plays a community contribution animation and replaces each "ingredient_tomato" child
		/// with the item for inEntityId. When the entity is not found, the animation still plays
		/// unchanged.
		/// </summary>
		public CAnimatorHelper LoadCommunityContributionAnimation(CRenderElement inEle, int inEntityId, string inSchemaName, string inAssetPath, bool shouldLoop = false, AniamtionSelector inSelector = null)
		{
            CAnimatorHelper aniEle = null;
			if (inEle != null)
			{
                var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
                aniEle = SCSchemaManager.Instance.LoadAnimationForElement(inEle, scene, inSchemaName, string.Empty, inAssetPath, shouldLoop, 1, inSelector);
                aniEle.AlwaysPlay = true;

				var entity = SCGameEntityManager.Instance.GetGameEntity((uint)inEntityId);
				if (entity != null) 
				{
                    var eleList = inEle.GetSubElements();

                    for (int i = 0; i < eleList.Count; ++i)
                    {
                        var subEle = eleList[i];
                        if (subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].IndexOf("ingredient_tomato") != -1)
                        {
                            subEle.ClearGraphics();
                            subEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
                            subEle.RemoveAllChilds(false);
                            // The item holder is centered on the slot's origin: a 60x40 slot gives
                            // frame origin (-30, -20) with size 60x40.
                            var entityEle = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                            var frame = subEle.GetFrame();
                            frame.origin = CGeometry.CPointZero;
                            frame.origin.x -= frame.size.width / 2.0f;
                            frame.origin.y -= frame.size.height / 2.0f;
                            entityEle.SetFrame(frame, false);
                            entityEle.ClearGraphics();
                            entityEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
                            entityEle.SetZOrder(1);
                            // The slot's z order level is set to 6 and the holder gets z 1 and a
                            // (1, -1) flip before the item is filled into it, after it has been
                            // parented.
                            subEle.m_ZorderLevel = 6;
                            entityEle.SetScaleValue(new CPoint(1, -1));

                            subEle.AddChild(entityEle, false);
                            SCGameObjectManager.Instance.FillItemForElement(entityEle, entity.GetEntityType(), (int)entity.GetEntityID(), true, true);

                            var subSubEleList = entityEle.GetSubElements();
                            for (int j = 0; j < subSubEleList.Count; j++)
                            {
                                var subSubEle = subSubEleList[j];
                                // Pushes each filled part further back as its index grows: j = 0,
                                // 1, 2 give -30, -45, -60.
                                subSubEle.SetZOrder(-(j * 15 +30));
                            }

                            entityEle.Release();

                            // After the slot is updated its own sprite object is hidden, so only
                            // the inserted item shows.
                            CRenderElement.UpdateElement(subEle);
                            if(subEle.mSpriteGameObject != null) 
                            {
                                subEle.mSpriteGameObject.SetActive(false);
                            }
                        }
                    }
				}
			}

            return aniEle;
		}

        /// <summary>
        /// Loads the looping charity gift animation and points every "reflect.png" child at the
        /// social scene reflect image. Returns null when inEle is null.
        /// </summary>
        public CAnimatorHelper LoadCommunityGiftAnimation(CRenderElement inEle)
        {
            CAnimatorHelper animEle = null;
            if (inEle != null)
            {
                var scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().gameObject.GetComponent<CRenderScene>() as CRenderScene;
                animEle = SCSchemaManager.Instance.LoadAnimationForElement(inEle, scene, "ui/charity_local_gift_anim", string.Empty, "assets/images/ui_graphics/charity_scene", true, 1, null);
                animEle.AlwaysPlay = true;

                var eleList = inEle.GetSubElements();
                for (int i = 0; i < eleList.Count; i++)
                {
                    var subEle = eleList[i];
                    if (subEle.GetGraphics().Count > 0 && subEle.GetGraphics()[0].IndexOf("reflect.png") != -1)
                    {
                        subEle.ClearGraphics();
                        subEle.SetGraphics(SCUtilities.GetStringArray(new string[] { "assets/images/ui_graphics/social_scene/reflect.png", null }));
                    }
                }
            }
            return animEle;
        }

		/// <summary>
		/// Credits a collected entity to game state by type and, for decorative items only, flies
		/// its image from inSourceObj to the store button. inSourceObj must be non-null and carry a
		/// RectTransform, because its position and size are read before the type is checked.
		/// </summary>
		public void ShowEntityCollectionAnimation(SCGameEntity inGameEntity, int inCount, GameObject inSourceObj)
		{
			if (inGameEntity != null)
			{
				var userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
				bool shouldShowUpAnimation = false;
				var sourcePos = inSourceObj.transform.position;
				// A temporary UI object is created under the current canvas for every entity type;
				// every type other than decorative destroys it again at the end.
				GameObject animElement = new GameObject();
				SCUtilities.GetCurrentUICanvasObject().AddChild(animElement);

				var animElementRect = animElement.AddComponent<RectTransform>();
				animElementRect.sizeDelta = inSourceObj.GetComponent<RectTransform>().sizeDelta;

				animElement.transform.localPosition = Vector3.zero;
				animElement.transform.localScale = Vector3.one;

				var animElementImg = animElement.AddComponent<Image>();
				var targetpos = Vector3.zero;

                switch(inGameEntity.GetEntityType())
                {
                    case SCGameEntityTypes.eSCGameEntityTypeDecorative:
                        var gcUtilityItem = inGameEntity as SCUtilityItem;
                        if (gcUtilityItem != null && gcUtilityItem.IsSpecialEventItem())
                        {
                            SCUserDetailsManager.Instance.AddSpecialEventDecorId((int)inGameEntity.GetEntityID());
                        }
                        // A decorative item adds exactly one to stock, whatever inCount is.
                        SCGameStateManager.Instance.AddToStock((int)inGameEntity.GetEntityID(), 1);
                        userInterfaceScene.ShowStoreElement();
                        SCGameObjectManager.Instance.FillItemForElement(animElementImg, inGameEntity.GetEntityType(), (int)inGameEntity.GetEntityID(), true, null, "EntityCollection/", false);
                        targetpos = SceneHandler.Instance().mUserInterfaceScene.mBottomMenuStoreElement.transform.position;

                        shouldShowUpAnimation = true;
                        break;

                    case SCGameEntityTypes.eSCGameEntityTypeFarmItems:

                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(inGameEntity, inSourceObj.transform.position, inCount);
                        SCGameStateManager.Instance.AddAvailableIngredient(inGameEntity.GetEntityID(), inCount);
                        break;

                    case SCGameEntityTypes.eSCGameEntityTypeRecipe:

                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(inGameEntity, inSourceObj.transform.position, inCount);
                        SCGameStateManager.Instance.AddCookedRecipe(inGameEntity.GetEntityID(), inCount);
                        SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
                        break;

                    case SCGameEntityTypes.eSCGameEntityTypeCollectible:

                        userInterfaceScene.ShowCollectiblesCollectingAnimation(sourcePos, inGameEntity.GetEntityID(), inCount);
                        break;
                    case SCGameEntityTypes.eSCGameEntityTypeCurrency:
                        // Each currency ID is mapped to a fixed ID passed to
                        // ShowCollectiblesCollectingAnimation. Currency IDs outside these cases
                        // show nothing.
                        switch((SCGameEntityId)(int) inGameEntity.GetEntityID())
                        {
                            case SCGameEntityId.eSCGameEntityIdGoodies:
                                userInterfaceScene.ShowCollectiblesCollectingAnimation(sourcePos, 12009u, inCount);
                                break;
                            case SCGameEntityId.eSCGameEntityIdCoins:
                                userInterfaceScene.ShowCollectiblesCollectingAnimation(sourcePos, 12008u, inCount);
                                break;
                            case SCGameEntityId.eSCGameEntityIdCash:
                                userInterfaceScene.ShowCollectiblesCollectingAnimation(sourcePos, 12007u, inCount);
                                break;

                            case SCGameEntityId.eSCGameEntityIdChefHatsStandard:
                                userInterfaceScene.ShowCollectiblesCollectingAnimation(sourcePos, 12011u, inCount);
                                break;

                            case SCGameEntityId.eSCGameEntityIdChefHatsPremium:
                                userInterfaceScene.ShowCollectiblesCollectingAnimation(sourcePos, 12012u, inCount);
                                break;

                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }

				if (shouldShowUpAnimation)
				{
					// The entity is stored on the object so that the end callback can read it
					// back.
					var infoHolder = animElement.AddComponent<InfoHolder>();
					infoHolder.SetInfo(inGameEntity);

					// Duration grows with the distance: a 500-unit trip with a multiplier of 0.002
					// would take 1 second.
					float duration = Vector3.Distance(targetpos, sourcePos) * SCDefaults.SC_COLLECT_ANIMATION_DURATION_MULTIPLIER;
                    // LeanTween moves the object along the Bezier path with a quadratic ease-in,
                    // and its completion lambda hands the same object to
                    // EntityCollectionAnimationDidEnd.
                    LeanTween.move(animElement, UIUtilities.GetBezierPath(sourcePos, targetpos), duration).setEase(LeanTweenType.easeInQuad).setOnComplete(() => {
						EntityCollectionAnimationDidEnd(animElement);
					});
				}
				else
				{
					Object.Destroy(animElement);
				}
			}
		}

		/// <summary>
		/// End callback for the collection tween. inObject must be a GameObject or the cast throws,
		/// and any non-null object is destroyed whether or not it holds an entity.
		/// </summary>
		public void EntityCollectionAnimationDidEnd(object inObject)
		{
			if (inObject != null)
			{
				var gameObject = (GameObject)inObject;
				var infoHolder = gameObject.GetComponent<InfoHolder>();
				if (infoHolder != null)
				{
					var entity = (SCGameEntity)infoHolder.GetInfo();
					if (entity != null)
					{
						var userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

						switch (entity.GetEntityType())
						{
						case SCGameEntityTypes.eSCGameEntityTypeDecorative:
							break;
						}
					}
				}
				Object.Destroy(gameObject);
			}
		}

        /// <summary>
        /// Flies a happiness icon from inSourceRect to the first game object with entity ID 10162,
        /// then triggers the status board animation. Does nothing when no such object exists.
        /// </summary>
        public void ShowPoolPartyGuestHappinessCollectionAnimation(CRect inSourceRect)
        {
            var allList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10162u);
            if (allList.Count > 0)
            {
                var sourceEle = allList[0].GetRenderElementRef();

                var animEle = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                animEle.SetFrame(inSourceRect, false);
                // Draws 50 z levels above the reference object and is parented to that object's
                // parent, so the frames share one coordinate space.
                animEle.SetZOrder(sourceEle.GetZorder() + 50);
                animEle.SetGraphics(SCUtilities.GetStringArray(new string[] { "assets/images/ui_graphics/pool_party_scene/party_happiness_icon_001.png", null }));
                animEle.SetIsVisible(true);

                sourceEle.GetParentElement().AddChild(animEle, false);
                animEle.Release();

                // The target is the reference object's origin, shifted by the origin of its child
                // tagged 11331 when that child exists.
                var targetPoint = sourceEle.GetFrame().origin;
                var pointEleName = sourceEle.ChildWithTag(11331);
                if (pointEleName != null)
                {
                    targetPoint.x += pointEleName.GetFrame().origin.x;
                    targetPoint.y += pointEleName.GetFrame().origin.y;
                }

                // Distance is divided by twice the collect duration. Example: a 300-unit distance
                // and a collect duration of 500 give 0.3.
                var duration = CGeometry.CDistanceBetweenPoints(targetPoint, inSourceRect.origin) / (SCUserInterfaceManager.Instance().GetUserInterfaceScene().GetCollectAnimDuration() * 2.0f);

                CBezierCurveMoveAnimation bcAnim = new CBezierCurveMoveAnimation();
                bcAnim.Init(duration, targetPoint);
                bcAnim.SetEase(new CEaseQuadIn());
                bcAnim.SetHandlerTarget(this);
                bcAnim.SetAnimationDidEndSelector(PoolPartyGuestHappinessCollectionAnimationDidEnd);
                animEle.AddAnimation(bcAnim);

                // Moves the icon to the "Hud" sorting layer after the animation is attached.
                animEle.UpdateSortingLayer("Hud", true);
            }
        }

        /// <summary>
        /// Removes the animation's receiver from its parent, then starts the pool party status
        /// board happiness animation. A null animation does nothing.
        /// </summary>
        public void PoolPartyGuestHappinessCollectionAnimationDidEnd(CAnimation inObject)
        {
            if (inObject != null)
            {
                var element = inObject.GetAnimationReceiver();
                element.RemoveFromParent();

                // show status board animation
                SCPoolPartyManager.Instance.ShowStatusBoardsHappinessAnimation(); 
            }
        }

		/// <summary>
		/// Fades in visible list items one after another. Each starts at alpha 0 and fades to 1
		/// over 0.1 s, the first after 0.2 s and each next one 0.09 s later (0.2, 0.29, 0.38, ...),
		/// so neighbouring fades overlap by 0.01 s.
		/// </summary>
		public void StartListItemAnimation(CListElement inListElement, object inTarget, AniamtionHandler inItemAnimWillStart, AniamtionHandler inItemAnimDidEnd)
		{
			if (inListElement != null)
			{
				var viewOrder = inListElement.GetItemOrder();
				float duration = 0.1f;
				float delta = duration * 0.9f;
				float initDelay = 0.2f;
				// Both branches pass (x index, y index) to GetObjectAtIndex and differ only in
				// nesting: horizontal lists walk x within each y, vertical lists walk y within
				// each x. Other directions animate nothing.
				if (inListElement.GetListDirection() == LISTDIR.eLIST_HORIZONTAL)
				{
					for (int i = 0; i < viewOrder.y; i++)
					{
						for (int j = 0; j < viewOrder.x; j++)
						{
							var listItem = inListElement.GetObjectAtIndex(j, i);
							// The delay only advances for existing items, so empty cells leave no
							// gap in the sequence.
							if (listItem != null)
							{
								listItem.SetAlpha(0);
								CFadeAnimation alphaAnim = new CFadeAnimation();
								alphaAnim.Init(duration, 1);
								alphaAnim.SetTag(80004);
								alphaAnim.SetEase(new CEaseQuadOut());
								alphaAnim.SetDelay(initDelay);
								// With a target, its two handlers are used as given. Without one,
								// this manager's no-op handlers are attached instead.
								if (inTarget != null)
								{
									alphaAnim.SetHandlerTarget(inTarget);
									alphaAnim.SetAnimationWillStartSelector(inItemAnimWillStart);
									alphaAnim.SetAnimationDidEndSelector(inItemAnimDidEnd);
								}
								else
								{
									alphaAnim.SetHandlerTarget(this);
									alphaAnim.SetAnimationWillStartSelector(ListItemAnimationWillStart);
									alphaAnim.SetAnimationDidEndSelector(ListItemAnimationDidEnd);
								}
								listItem.AddAnimation(alphaAnim);
								alphaAnim.Release();
								initDelay += delta;
							}
						}
					}
				}
				else if (inListElement.GetListDirection() == LISTDIR.eLIST_VERTICAL)
				{
					for (int i = 0; i < viewOrder.x; i++)
					{
						for (int j = 0; j < viewOrder.y; j++)
						{
							var listItem = inListElement.GetObjectAtIndex(i, j);
							if (listItem != null)
							{
								listItem.SetAlpha(0);
								CFadeAnimation alphaAnim = new CFadeAnimation();
								alphaAnim.Init(duration, 1);
								alphaAnim.SetTag(80004);
								alphaAnim.SetEase(new CEaseQuadOut());
								alphaAnim.SetDelay(initDelay);
								if (inTarget != null)
								{
									alphaAnim.SetHandlerTarget(inTarget);
									alphaAnim.SetAnimationWillStartSelector(inItemAnimWillStart);
									alphaAnim.SetAnimationDidEndSelector(inItemAnimDidEnd);
								}
								else
								{
									alphaAnim.SetHandlerTarget(this);
									alphaAnim.SetAnimationWillStartSelector(ListItemAnimationWillStart);
									alphaAnim.SetAnimationDidEndSelector(ListItemAnimationDidEnd);
								}
								listItem.AddAnimation(alphaAnim);
								alphaAnim.Release();
								initDelay += delta;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Default start handler for StartListItemAnimation when no target is supplied; it does
		/// nothing.
		/// </summary>
		public void ListItemAnimationWillStart(CAnimation inObject)
		{ }
		
		/// <summary>
		/// Default end handler for StartListItemAnimation when no target is supplied; it does
		/// nothing.
		/// </summary>
		public void ListItemAnimationDidEnd(CAnimation inObject)
		{ 
		}

        /// <summary>
        /// In-place Fisher-Yates shuffle: each position i swaps with a random index from i to Count
        /// - 1, since the int Random.Range excludes its maximum. Example: for [a, b, c], i = 0
        /// picks from 0 to 2, i = 1 from 1 to 2, and i = 2 always swaps with itself.
        /// </summary>
        public void random_shuffle(List<string> elementList)
        {
            for (int i = 0; i < elementList.Count; ++i)
            {
                var value = elementList[i];
                var newIndex = Random.Range(i, elementList.Count);
                elementList[i] = elementList[newIndex];
                elementList[newIndex] = value;
            }
        }
	}
}
