/*
 * Shows the dialog for a completed star goal and closes it with a fade. SetupScene fills the badge
 * icon, glow animation, localized description, current star rating and header, and keeps the goal
 * image for later. GetDescriptionKeyForGoalType turns the goal type and count into the
 * localization key that SetupScene formats with either the count or a localized utility name.
 * DialogShowComplete and MoveAnimationComplete each start the ribbon animation. Every close goes
 * through ShowSceneFade, which hands the badge to the interface scene, fades the background and
 * only then calls the base close, so SetupScene must have run before the dialog is closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StarChef
{
    public class GoalAchievedDialog : DialogScene
    {
        /// <summary>
        /// Ribbon element; its animation is loaded when the show completes or the move finishes,
        /// and it is hidden as soon as the fade-out starts.
        /// </summary>
        public GameObject mRibbonAnim;
        public GameObject mGlowAnim;

        public Text mDesc;
        public LocalizedImage mIcon;
        /// <summary>
        /// Star graphic with two images: index 0 is the normal star icon and index 1 the initial
        /// star icon, when they are loaded by SetupScene.
        /// </summary>
        public GameObject mStar;
        public Text mGoalText;
        public Text mStarText;

        /// <summary>
        /// Badge image path from SetupScene; ShowSceneFade passes it on to the interface scene's
        /// goal animation, so it must be set before closing.
        /// </summary>
        private string mGoalImage;

        public override void Awake()
        {
            base.Awake();
            // Turns on closing from a tap outside the dialog.
            CanCloseDialogForOutsideTap = true;
        }

        /// <summary>
        /// inType must not be null because Contains is called on it, and inUtilityName must not be
        /// null when inType contains "utility_type", because its Length is read.
        /// </summary>
        public void SetupScene(string inGoalImage, string inType, int inCount, string inUtilityName)
        {
            mGoalImage = inGoalImage;
            // Loads the two default star images only when the element has no graphics yet, so
            // images already assigned are kept; their order sets the indices used below.
            if(mStar.GetGraphics()==null || mStar.GetGraphics().Count == 0)
            {
                List<string> aString = new List<string>();
                aString.Add("assets/images/ui_graphics/gameplay_scene/star_icon.png");
                aString.Add("assets/images/ui_graphics/gameplay_scene/star_initial_icon.png");
                mStar.SetGraphics(aString);
            }

            //load the images for the badge provided
            mIcon.SetGraphics(mGoalImage);

            //set the animation on the glow
            AnimationManager.Instance().LoadAnimationForElement(mGlowAnim, "ui/star_glow_anim", "", "assets/images/ui_graphics/level_up");

            // desc is styled by the text config before its text is set, so the configured style is
            // in place when the formatted string is assigned.
            Text desc = mDesc;

            SCTextConfigManager.Instance().ApplyTextToTextComponent(desc, "goal_achieved_desc");

            //create a string for our description
            string descString = CLocalizationManager.Instance().GetLocalizedStringForKey(GetDescriptionKeyForGoalType(inType, inCount), string.Empty);
            string returnDescString;

            // Utility goals are matched by substring, the same test GetDescriptionKeyForGoalType
            // uses, so the format argument and the chosen key stay consistent.
            if (inType.Contains("utility_type"))
            {
                // A non-empty utility name is localized and put into the description; an empty
                // name falls back to the count as a string, for example inCount 2 gives "2".
                if (inUtilityName.Length > 0)
                {
                    returnDescString = Neuron.CUtilities.CStringWithFormat(descString, new object[] { CLocalizationManager.Instance().GetLocalizedStringForKey(inUtilityName, string.Empty) });
                }
                else
                {
                    returnDescString = Neuron.CUtilities.CStringWithFormat(descString, new object[] { inCount.ToString() });
                }
            }
            else
            {
                // For every other type the count is passed as an int; for an unknown type the key
                // is empty, so the text comes from an empty key.
                returnDescString = Neuron.CUtilities.CStringWithFormat(descString, new object[] { inCount });
            }

            desc.SetText(returnDescString);

            Text starText = mStarText;

            SCTextConfigManager.Instance().ApplyTextToTextComponent(starText, "star_up_desc");

            // Shows the player's current star rating, read at setup time, as the star text.
            starText.SetText(SCUserDetailsManager.Instance.GetStarRating().ToString());

            Text goalText = mGoalText;

            SCTextConfigManager.Instance().ApplyTextToTextComponent(goalText, "goal_achieved_hdr");

            // On iPad the header font size is reduced by 38 after the text config has been applied
            // to it.
            if(SCUtilities.IsDeviceIPad() && goalText != null)
            {
                goalText.fontSize -= 38;
            }

            // For the chef store goal the star is switched to the second image and hidden; if the
            // graphics were set elsewhere, index 1 refers to that list instead.
            if (inType == "chefstore_type")
            {
                mStar.SetCurrentGraphicsIndex(1);
                mStar.SetIsVisible(false);
            }
        }

        public void MoveAnimationComplete()
        {
            //set the animation on the ribbon
            AnimationManager.Instance().LoadAnimationForElement(mRibbonAnim, "ui/ribbon_blast_anim", "", "", false, 0);
        }

        /// <summary>
        /// Lets the base class finish its show handling first, then starts the ribbon animation
        /// with the same arguments as MoveAnimationComplete.
        /// </summary>
        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);

            //set the animation on the ribbon
            AnimationManager.Instance().LoadAnimationForElement(mRibbonAnim, "ui/ribbon_blast_anim", "", "", false, 0);

        }

        /// <summary>
        /// Runs the closing sequence: hands the badge to the interface scene, hides the ribbon,
        /// then fades the background alpha from its current value to 0 over 1 second.
        /// </summary>
        public void ShowSceneFade()
        {
            //set our badge behavior for fade out
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGoalAchievementAnimation(mGoalImage);

            mRibbonAnim.SetIsVisible(false);

            //fade out the black background
            LeanTween.alpha(mBackBGGO.GetComponent<RectTransform>(), 0.0f, 1.0f).setOnComplete(() =>
            {
                // Calls the base close, not this class's override; calling the override here would
                // start ShowSceneFade again and never close.
                base.CloseDialog();
            });
        }      

        /// <summary>
        /// Any close request, from the close path or a tap outside, is redirected into the fade so
        /// the badge animation and fade always run first.
        /// </summary>
        public override void CloseDialog()
        {
            ShowSceneFade();
        }

        /// <summary>
        /// Returns a localization key by exact match on inType, with "utility_type" matched as a
        /// substring; a type matching no branch returns an empty string.
        /// </summary>
        public string GetDescriptionKeyForGoalType(string inType, int inCount)
        {
            string retString = string.Empty;
            
            int aplayerStars = 0;
            // The star rating is read and cast to int, but inside each type every case and the
            // default give the same key, so for example ratings 0, 3 and 7 all give the same key.
            aplayerStars = (int)SCUserDetailsManager.Instance.GetStarRating();

            //table starter goal type
            if (inType == "table_type")
            {
                switch (aplayerStars)
                {
                    case 1:
                        retString = "SC_STAR_GOAL_TABLE_PLACE";
                        break;
                    case 2:
                        retString = "SC_STAR_GOAL_TABLE_PLACE";
                        break;
                    case 3:
                        retString = "SC_STAR_GOAL_TABLE_PLACE";
                        break;
                    case 4:
                        retString = "SC_STAR_GOAL_TABLE_PLACE";
                        break;
                    case 5:
                        retString = "SC_STAR_GOAL_TABLE_PLACE";
                        break;
                    default:
                        retString = "SC_STAR_GOAL_TABLE_PLACE";
                        break;
                }
            }
            
            //restaurant decorator goal type
            else if (inType == "restaurant_type")
            {
                switch (aplayerStars)
                {
                    case 1:
                        retString = "SC_STAR_GOAL_REST_DECOR_PLACE_VAL";
                        break;
                    case 2:
                        retString = "SC_STAR_GOAL_REST_DECOR_PLACE_VAL";
                        break;
                    case 3:
                        retString = "SC_STAR_GOAL_REST_DECOR_PLACE_VAL";
                        break;
                    case 4:
                        retString = "SC_STAR_GOAL_REST_DECOR_PLACE_VAL";
                        break;
                    case 5:
                        retString = "SC_STAR_GOAL_REST_DECOR_PLACE_VAL";
                        break;
                    default:
                        retString = "SC_STAR_GOAL_REST_DECOR_PLACE_VAL";
                        break;
                }
            }

            //kitchen decorator goal type
            else if (inType == "kitchen_type")
            {
                switch (aplayerStars)
                {
                    case 1:
                        retString = "SC_STAR_GOAL_KITCHEN_DECOR_PLACE_VAL";
                        break;
                    case 2:
                        retString = "SC_STAR_GOAL_KITCHEN_DECOR_PLACE_VAL";
                        break;
                    case 3:
                        retString = "SC_STAR_GOAL_KITCHEN_DECOR_PLACE_VAL";
                        break;
                    case 4:
                        retString = "SC_STAR_GOAL_KITCHEN_DECOR_PLACE_VAL";
                        break;
                    case 5:
                        retString = "SC_STAR_GOAL_KITCHEN_DECOR_PLACE_VAL";
                        break;
                    default:
                        retString = "SC_STAR_GOAL_KITCHEN_DECOR_PLACE_VAL";
                        break;
                }
            }

            //farm decorator goal type
            else if (inType == "farm_type")
            {
                switch (aplayerStars)
                {
                    case 1:
                        retString = "SC_STAR_GOAL_FARM_DECOR_PLACE_VAL";
                        break;
                    case 2:
                        retString = "SC_STAR_GOAL_FARM_DECOR_PLACE_VAL";
                        break;
                    case 3:
                        retString = "SC_STAR_GOAL_FARM_DECOR_PLACE_VAL";
                        break;
                    case 4:
                        retString = "SC_STAR_GOAL_FARM_DECOR_PLACE_VAL";
                        break;
                    case 5:
                        retString = "SC_STAR_GOAL_FARM_DECOR_PLACE_VAL";
                        break;
                    default:
                        retString = "SC_STAR_GOAL_FARM_DECOR_PLACE_VAL";
                        break;
                }
            }

            //garden decorator goal type
            else if (inType == "garden_type")
            {
                switch (aplayerStars)
                {
                    case 1:
                        retString = "SC_STAR_GOAL_GARDEN_DECOR_PLACE_VAL";
                        break;
                    case 2:
                        retString = "SC_STAR_GOAL_GARDEN_DECOR_PLACE_VAL";
                        break;
                    case 3:
                        retString = "SC_STAR_GOAL_GARDEN_DECOR_PLACE_VAL";
                        break;
                    case 4:
                        retString = "SC_STAR_GOAL_GARDEN_DECOR_PLACE_VAL";
                        break;
                    case 5:
                        retString = "SC_STAR_GOAL_GARDEN_DECOR_PLACE_VAL";
                        break;
                    default:
                        retString = "SC_STAR_GOAL_GARDEN_DECOR_PLACE_VAL";
                        break;
                }
            }

            //staff goal type
            else if (inType == "staff_type")
            {
                switch (aplayerStars)
                {
                    case 1:
                        retString = "SC_STAR_GOAL_STAFF_HIRE";
                        break;
                    case 2:
                        retString = "SC_STAR_GOAL_STAFF_HIRE";
                        break;
                    case 3:
                        retString = "SC_STAR_GOAL_STAFF_HIRE";
                        break;
                    case 4:
                        retString = "SC_STAR_GOAL_STAFF_HIRE";
                        break;
                    case 5:
                        retString = "SC_STAR_GOAL_STAFF_HIRE";
                        break;
                    default:
                        retString = "SC_STAR_GOAL_STAFF_HIRE";
                        break;
                }
            }

            //plot goal type
            else if (inType == "plot_type")
            {
                switch (aplayerStars)
                {
                    case 1:
                        retString = "SC_STAR_GOAL_PLOT_CONSTRUCT";
                        break;
                    case 2:
                        retString = "SC_STAR_GOAL_PLOT_CONSTRUCT";
                        break;
                    case 3:
                        retString = "SC_STAR_GOAL_PLOT_CONSTRUCT";
                        break;
                    case 4:
                        retString = "SC_STAR_GOAL_PLOT_CONSTRUCT";
                        break;
                    case 5:
                        retString = "SC_STAR_GOAL_PLOT_CONSTRUCT";
                        break;
                    default:
                        retString = "SC_STAR_GOAL_PLOT_CONSTRUCT";
                        break;
                }
            }

            //utility goal type
            else if (inType.Contains("utility_type"))
            {
                switch (aplayerStars)
                {
                    case 1:
                        retString = "SC_STAR_GOAL_UTILITY_CONSTRUCT";
                        break;
                    case 2:
                        retString = "SC_STAR_GOAL_UTILITY_CONSTRUCT";
                        break;
                    case 3:
                        retString = "SC_STAR_GOAL_UTILITY_CONSTRUCT";
                        break;
                    case 4:
                        retString = "SC_STAR_GOAL_UTILITY_CONSTRUCT";
                        break;
                    case 5:
                        retString = "SC_STAR_GOAL_UTILITY_CONSTRUCT";
                        break;
                    default:
                        retString = "SC_STAR_GOAL_UTILITY_CONSTRUCT";
                        break;
                }
            }

            //friend goal type
            else if (inType == "friend_type")
            {
                // Friend goals use the singular key only when inCount is 1; for example 3 gives
                // "SC_STAR_GOAL_FRIEND_ADD" and 0 also gives the plural key.
                retString = (inCount == 1 ? "SC_STAR_GOAL_FRIEND_ADD_SNGL" : "SC_STAR_GOAL_FRIEND_ADD");
            }

            //appliance goal type
            else if (inType == "appliance_type")
            {
                retString = "SC_STAR_GOAL_APPLIANCE_ADDITION";
            }

            //chef store goal type
            else if (inType == "chefstore_type")
            {
                retString = "SC_STAR_GOAL_CHEF_STORE";
            }



            // Callers get string.Empty for unrecognised types and use it as the lookup key.
            return retString;
        }
    }
}
