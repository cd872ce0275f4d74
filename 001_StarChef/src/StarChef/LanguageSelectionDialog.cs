/*
 * Lists the configured languages as a two-row grid and switches the game's language when the
 * player taps one that is not already selected. ListHandler drives the grid through the
 * ListDelegate callbacks. ListItemOrder reports the grid size, then ListItemAtIndex builds one
 * cell per call and hands out languages in call order using the running counter mItemIndex,
 * ignoring the cell coordinates. Each built item stores its language index and wires its panel to
 * OnListItemClick, which reloads localization, saves the choice, refreshes the UI, informs
 * analytics and the help SDK, and closes the dialog.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class LanguageListItem : MonoBehaviour
{
    /// <summary>
    /// Index into the language config list, set by ListItemAtIndex and read back by OnListItemClick
    /// to find the tapped language.
    /// </summary>
    public int mItemIndex;
	public Image mTickMark;
    public Image mLanguageIcon;
    public Text mNameText;
    public Button mPanel;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}

namespace StarChef
{
	public class LanguageSelectionDialog : DialogScene, ListDelegate
    {
        public Text mHeaderText;
        public GameObject mLanguageList;
        public GameObject mLanguageListItemPrefab;
	    /// <summary>
	    /// Next language index to hand out; advanced once per real item, so the cells receive
	    /// languages strictly in the order they are built.
	    /// </summary>
	    private int mItemIndex;
        
	    public override void SetupScene()
	    {
	        base.SetupScene();
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, TextConfigManagerDefs.LANG_SEL_HEAD);

            ListHandler theListScript = mLanguageList.GetComponent<ListHandler>();
            theListScript.ListDelegate = this;
            theListScript.Reload();
	    }

        public void OnCloseButtonClick(GameObject inButton)
        {
            SCAudioManager.SC_PLAY_SFX(SCDefs.tap);
            CloseDialog();
        }

	    public void OnListItemClick(GameObject inButton)
	    {
            SCAudioManager.SC_PLAY_SFX(SCDefs.tap);
            LanguageListItem theListItemScript = inButton.GetComponent<LanguageListItem>();
            string currentLocale = SCUtilities.GetSelectedLanguage();
            string tappedLocale = SCLanguageConfigManager.Instance().GetLanguageKeyAtIndex(theListItemScript.mItemIndex);
            // Indices past the last language have no entry, so such taps do nothing.
            if (theListItemScript.mItemIndex >= SCLanguageConfigManager.Instance().GetCountOfLanguage())
            {
                return;
            }
	        
            // Tapping the language already in use changes nothing and leaves the dialog open.
            if (currentLocale != tappedLocale)
            {
                // The new localization is loaded and stored before the UI is told to refresh, so
                // LanguageChanged runs with the new locale already selected.
                SCGameConfigManager.Instance().LoadAndExtractLocalization(tappedLocale);
                SCUtilities.SetSelectedLanguage(tappedLocale);
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().LanguageChanged();

                if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
                {
                    // Both the events manager and the help SDK receive the language as reported by
                    // the localization manager rather than the raw tapped key.
                    string selectedLanguage = CLocalizationManager.Instance().GetSelectedLanguage();
                    SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SetGameLanguage(selectedLanguage);
                }
				SCHelpshiftHandler.Instance().SetHelpShiftSDKLanguage(CLocalizationManager.Instance().GetSelectedLanguage());

                string langName = string.Empty;
                // Builds an English language name for analytics: the two Chinese script tags get
                // fixed names, and any other tag is resolved through CultureInfo, e.g. "fr" gives
                // "French".
                switch (tappedLocale)
                {
                    case "zh-Hant":
                        langName = "Chinese (Traditional)";
                        break;
                    case "zh-Hans":
                        langName = "Chinese (Simplified)";
                        break;
                    default:
                        CultureInfo info = CultureInfo.GetCultureInfoByIetfLanguageTag(tappedLocale);
                        langName = info.EnglishName.ToString();
                        break;
                }

                if (!string.IsNullOrEmpty(langName))
                {
                    SCEventManager.Instance.SendLocalizationInfo((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber(), langName);
                }

                CloseDialog();
            }
        }

        public void DialogHideComplete()
        {

        }

        public Vector2 ListItemOrder(GameObject list)
        {
            Vector2 size = new Vector2(0, 0);
            int count = SCLanguageConfigManager.Instance().GetCountOfLanguage();
            if (count > 0)
            {
                // An odd count is rounded up so two rows divide evenly: 5 languages become 6
                // cells, giving 3 columns by 2 rows, with one padding cell. No languages leaves
                // the size at (0, 0).
                count = count % 2 == 0 ? count : count + 1;
                size.x = count / 2; // colums
                size.y = 2; // rows
            }

            return size;
        }

        public GameObject ListItemAtIndex(GameObject list, int x, int y)
        {
            GameObject listItem = Instantiate(mLanguageListItemPrefab);
            LanguageListItem theListItemScript = listItem.GetComponent<LanguageListItem>();
            string selectedLocale = SCUtilities.GetSelectedLanguage();
            int currentItemIndex = mItemIndex;
            // Once every language is used, the extra cell gets an invisible item placed straight
            // into the scroll content to fill its slot, and null is returned instead. With 5
            // languages the sixth call takes this branch.
            if (mItemIndex >= SCLanguageConfigManager.Instance().GetCountOfLanguage())
            {
                GameObject_Ext.SetAlpha(listItem, 0);
                ScrollRect scroller = mLanguageList.GetComponent<ScrollRect>();
                GameObject_Ext.AddChild(scroller.content.gameObject, listItem);
                return null;
            }
            else
            {
                mItemIndex++;
            }
            string key = SCLanguageConfigManager.Instance().GetLanguageKeyAtIndex(currentItemIndex);
            theListItemScript.mItemIndex = currentItemIndex;
            
            // sets text based on the key in their prefrences
            SCTextConfigManager.Instance().ApplyTextToTextComponent(theListItemScript.mNameText, "lang_sel_lang_text");
            GameObject_Ext.SetText(theListItemScript.mNameText, SCLanguageConfigManager.Instance().GetLanguageNameForKey(key));
            
            // The closure captures this item, so the handler reads this item's own mItemIndex.
            theListItemScript.mPanel.onClick.AddListener(delegate { OnListItemClick(listItem); });
            List<string> spriteList = new List<string>();
            string selectedImagePath = SCUtilities.GetSelectedImagePathForLanguageKey(key);
            string normalImagePath = SCUtilities.GetNormalImagePathForLanguageKey(key);
	        // Normal image first, selected image second: the graphics indices 0 and 1 set below
	        // rely on this order.
	        spriteList.Add(normalImagePath);
            spriteList.Add(selectedImagePath);
            GameObject_Ext.SetGraphics(theListItemScript.mLanguageIcon.gameObject, spriteList);
            
			// The current language's item cannot be tapped and shows the selected image with its
			// tick left visible; every other item hides the tick and shows the normal image.
			if (selectedLocale == key) // while listing, compairing and adding the checkmark
            {
                theListItemScript.mPanel.interactable = false;
                GameObject_Ext.SetCurrentGraphicsIndex(theListItemScript.mLanguageIcon.gameObject, 1);
            }
            else
            {
				theListItemScript.mTickMark.gameObject.SetActive(false);
                GameObject_Ext.SetCurrentGraphicsIndex(theListItemScript.mLanguageIcon.gameObject, 0);
            }

	        return listItem;
	    }
	}
}
