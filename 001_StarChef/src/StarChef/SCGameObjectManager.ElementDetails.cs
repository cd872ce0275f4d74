/*
 * Rewrites the graphics and visibility of a placed entity's render element in place, so that it
 * matches the entity's type, sub type and schema. UpdateElementDetailsForEntity switches on the
 * entity type. Most cases either prefix the bare image names of the sub elements with a folder
 * from SCGameEntityManager, or give the root one image, and then hide output places by key. Store
 * and terrain cases also set a Spine skin and loop and rebuild bone-following text labels.
 * Repeated calls on one element are guarded: asset paths are not prefixed twice, loaded animation
 * containers are reused, and old labels are destroyed before new ones are made. Some terrain
 * animations are queued in mDelayedLoadElements, with mDelayedLoadElementsChanged set, instead of
 * being loaded here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using Neuron;
using Spine.Unity;
using Spine;

namespace StarChef
{
    public partial class SCGameObjectManager
    {
        /// <summary>
        /// Updates the render element of a placed entity from its entity type, sub type and schema.
        /// The graphics of the element and its sub elements are rewritten in place. Bare file names
        /// become full paths, placeholder children are hidden, and for stores and terrain the Spine
        /// skeleton is set up. Nothing happens when inElement is null. Entities that are not
        /// SCUtilityItem are handled only in the else branch, and only for the three chef character
        /// types.
        /// </summary>
        public void UpdateElementDetailsForEntity(CRenderElement inElement, SCGameEntity inEntity)
        {
            // The cast yields null for entities that are not utility items. Those fall through to
            // the character handling at the end of the method.
            SCUtilityItem aUtility = inEntity as SCUtilityItem;

            // The switch is entered only when the element exists and the entity is a utility item.
            // Every case reads schema data through aUtility: output places, animation place infos
            // and the detail schema flag. A null element, or an entity of another class, goes to
            // the else branch at the end. There only character entities are handled.
            if (null != inElement && null != aUtility)
            {
                // The entity type alone picks the case. Types with no case reach default and leave
                // the element as it was. Only aImagePath is computed before the switch, from both
                // the type and the sub type.
                SCGameEntityTypes entityType = inEntity.GetEntityType();

                // This base folder is the default prefix for every bare image name below. Some
                // branches reassign it, and the new value then holds for the rest of that branch.
                string aImagePath = SCGameEntityManager.Instance.GetImagePath(entityType, (int)inEntity.GetEntitySubType());

                // Most cases share one pattern. With a detail schema, the root graphic is cleared
                // and each sub element's bare first image gets the aImagePath folder. Without one,
                // the root gets a single image built from GetImageName(0). The output places are
                // then shown or hidden by key.
                switch (entityType)
                {
                    // Decorative entities pick a branch by raw sub type number. A sub type with a
                    // detail schema that is in no list below gets no image change at all. Without
                    // a detail schema, only sub types 1, 7, 34 and 35 get a root image. Every
                    // decorative entity still runs the night_mode hiding at the end of the case.
                    case SCGameEntityTypes.eSCGameEntityTypeDecorative:
                        {
                            // The sub type is kept as a uint and compared with literal numbers in
                            // the branches below. No enum is used, so a new decorative sub type
                            // must be added to one of these lists to get any treatment.
                            uint decorEntitySubType = aUtility.GetEntitySubType();

                            // With a detail schema, the root element holds schema sub elements,
                            // and those are rewritten one by one. Without one, the root itself
                            // shows a single image, which the else branch sets.
                            if (aUtility.UsesDetailSchema())
                            {
                                // Image 0 of the entity is the source for several branches. It
                                // gives the level suffix in the first branch, the stove level for
                                // sub type 13 and the table suffix for sub types 9 and 30. For sub
                                // type 36 it is the replacement file name.
                                string imageName = aUtility.GetImageName(0);

                                // For these sub types the level is read from the entity image
                                // name. That level is then written into sub element image names
                                // that end in a four digit level.
                                if (decorEntitySubType == 1 || decorEntitySubType == 7 || decorEntitySubType == 34 || decorEntitySubType == 35)
                                {
                                    // decorLevel stays empty when the entity image name has no
                                    // underscore. The rewrite condition below compares its length
                                    // with the four digit sub image suffix, so an empty level
                                    // never passes that check.
                                    string decorLevel = String.Empty;
                                    // wallIndex is set again for each sub image in the loop below.
                                    // -1 is only its start value and is overwritten before any
                                    // use.
                                    int wallIndex = -1;

                                    // decorLevel is the text after the last underscore, e.g.
                                    // "deco_candle_0003" gives "0003". With no underscore it stays
                                    // empty.
                                    int lastUnderScoreIndex = imageName.LastIndexOf("_",StringComparison.OrdinalIgnoreCase);
                                    if (lastUnderScoreIndex != -1)
                                    {
                                        // Length - (index + 1) is the number of characters after
                                        // the underscore, so the substring runs to the end of the
                                        // name. An underscore as the last character gives an empty
                                        // level, e.g. "deco_" gives "".
                                        decorLevel = imageName.Substring(lastUnderScoreIndex + 1, imageName.Length - (lastUnderScoreIndex + 1));
                                    }

                                    // The root graphic is cleared and made transparent so only the
                                    // schema sub elements show.
                                    inElement.ClearGraphics();
                                    inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    // Show/hide parts of the schema according to placements
                                    Dictionary<string, List<int>>.KeyCollection keyColl = aUtility.GetOutputPlaces().Keys;
                                    // Every output place is hidden first. Because of that, the
                                    // placeholders given graphics below (plate, note) stay hidden
                                    // until other code shows them.
                                    for (int i = 0; i < keyColl.Count; i++)
                                    {
                                        // KeyCollection does not support indexing, so ElementAt
                                        // walks the keys from the start on each step. Keys are
                                        // visited in the dictionary's enumeration order. The same
                                        // order is used for the key-specific passes that follow
                                        // within each step.
                                        string key = keyColl.ElementAt(i);
                                        // The value is a list of int child tags for this key. It
                                        // is fetched with the same key that came from the key
                                        // collection, and each tag is cast to uint when the child
                                        // is looked up.
                                        List<int> placesArray = aUtility.GetOutputPlaces()[key];


                                        // This first pass hides every placeholder of the key,
                                        // whatever the key is. The key-specific blocks below then
                                        // work on the same tags. This is why those blocks change
                                        // graphics but leave visibility as hidden.
                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            // ChildWithTag takes a uint, so each stored int tag is
                                            // cast. A tag with no matching child gives null and is
                                            // skipped, so a schema may list places that this
                                            // element lacks.
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                            if (null != placeHolderElement)
                                            {
                                                placeHolderElement.SetIsVisible(false);
                                            }
                                        }

                                        // hack according to requirment
                                        if (key == "plate_position")
                                        {
                                            // For plate_position, each found placeholder gets the
                                            // plate image. It keeps the hidden state from the
                                            // first pass, so the plate is ready but not shown.
                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    // A new one-entry list is built instead of editing
                                                    // the element's current list. Any images the
                                                    // placeholder had before are replaced by the single
                                                    // plate path.
                                                    List<string> imageArray = new List<string>(1);
                                                    imageArray.Add("assets/images/decorative/tables/plate.png");
                                                    // The plate image is a full path, so it is not
                                                    // prefixed with aImagePath later.
                                                    placeHolderElement.SetGraphics(imageArray);
                                                }
                                            }
                                        }

                                        // hack according to requirment
                                        if (key == "note_position")
                                        {
                                            // The base folder has no trailing slash. The slash is
                                            // added when the bare name is joined, e.g. "note.png"
                                            // becomes "assets/images/ui_graphics/common/note.png".
                                            string commonImgBasePath = "assets/images/ui_graphics/common";
                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    // The element's image list is read, and only its
                                                    // first entry is checked. When that entry is bare,
                                                    // Clear drops any further entries, so the
                                                    // placeholder ends with one prefixed image.
                                                    List<string> img = placeHolderElement.GetGraphics();

                                                    // A note placeholder with no images is left as it
                                                    // is. No default image is given to it here.
                                                    if (img.Count > 0)
                                                    {
                                                        string imgName = img[0];

                                                        // Only bare names get the common UI folder. Names
                                                        // that are already asset paths are left alone, so
                                                        // running this twice does not prefix twice.
                                                        if (!SCUtilities.IsAssetPath(imgName))
                                                        {
                                                            imgName = commonImgBasePath + "/" + imgName;
                                                            img.Clear();
                                                            img.Add(imgName);
                                                            placeHolderElement.SetGraphics(img);
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // hack according to requirment
                                        if (key == "night_mode")
                                        {
                                            // night_mode places were already hidden by the first
                                            // pass for this key. This loop hides them again with
                                            // the same result, and the shared night_mode pass
                                            // after the branches does it a third time.
                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    placeHolderElement.SetIsVisible(false);
                                                }
                                            }
                                        }
                                    }

                                    // Show/hide parts of schema according to Decoration
                                    List<CRenderElement> subElements = inElement.GetSubElements();
                                    // Sub elements whose first image is already an asset path are
                                    // skipped. This keeps repeated calls from doubling the prefix.
                                    for (int i = 0,
                                            iLen = subElements.Count; i < iLen; i++)
                                    {
                                        // iLen holds the count taken at loop start. The loop only
                                        // changes the graphics of each sub element, not the list,
                                        // so the fixed count stays valid.
                                        CRenderElement subEle = subElements[i];

                                        // images is the element's own graphics list. Once edited,
                                        // it is handed back through SetGraphics so the element
                                        // picks up the new path.
                                        List<string> images = subEle.GetGraphics();

                                        // Sub elements with no images are skipped entirely. Only
                                        // the first image of each element decides whether it is
                                        // bare or already a full path.
                                        if (images.Count > 0)
                                        {
                                            string imgName = images[0];

                                            if (!SCUtilities.IsAssetPath(imgName))
                                            {
                                                // Replace candle image based on recipe
                                                lastUnderScoreIndex = imgName.LastIndexOf("_",StringComparison.OrdinalIgnoreCase);
                                                // wallIndex holds the index of the extension dot,
                                                // not a wall position.
                                                wallIndex = imgName.LastIndexOf(".",StringComparison.OrdinalIgnoreCase);
                                                // Both a dot and an underscore are needed to cut out
                                                // the suffix. A name missing either one keeps its
                                                // text unchanged and only gets the folder prefix,
                                                // e.g. "glow.png" becomes aImagePath + "/glow.png".
                                                if (lastUnderScoreIndex != -1 && wallIndex != -1)
                                                {
                                                    // Takes the text between the last underscore and the
                                                    // dot. For "candle_0001.png" the underscore is at 6
                                                    // and the dot at 11, giving Substring(7, 4) =
                                                    // "0001".
                                                    string subImgName = imgName.Substring(lastUnderScoreIndex + 1, wallIndex - lastUnderScoreIndex - 1);
                                                    // Convert.ToInt32 throws on text that is not
                                                    // numeric. This line relies on the entity image name
                                                    // ending in digits whenever a sub image has an
                                                    // underscore and a dot.
                                                    Int32 decorLevelAsInt = Convert.ToInt32(decorLevel);
                                                    // -1 marks a suffix that is not numeric. The
                                                    // condition below requires a value other than -1, so
                                                    // a non-numeric suffix is never replaced.
                                                    Int32 subImgNameLevel = -1;
                                                    // IsValidNumber is checked before converting, so
                                                    // Convert.ToInt32 runs on the sub image suffix only
                                                    // when it is numeric. A suffix such as "glow" leaves
                                                    // subImgNameLevel at -1.
                                                    if (SCUtilities.IsValidNumber(subImgName))
                                                    {
                                                        subImgNameLevel = Convert.ToInt32(subImgName);
                                                    }

                                                    // The level is replaced only when the suffix has
                                                    // exactly four digits, decorLevel has the same
                                                    // length, the entity level is above zero, and the
                                                    // entity level is at least the suffix level. For
                                                    // example, "candle_0001.png" with decorLevel "0003"
                                                    // becomes "candle_0003.png". A suffix of "0005"
                                                    // stays as it is.
                                                    if (subImgName.Length == 4
                                                            && char.IsDigit(subImgName[0])
                                                            && subImgName.Length == decorLevel.Length
                                                            && subImgNameLevel != -1
                                                            && decorLevelAsInt > 0
                                                            && decorLevelAsInt >= subImgNameLevel)
                                                    {
                                                        // This keeps everything up to and including the last
                                                        // underscore, e.g. "candle_" from "candle_0001.png".
                                                        // decorLevel is then appended straight after it.
                                                        string prevStrAfterUnderScore = imgName.Substring(0, lastUnderScoreIndex + 1);
                                                        string strAfterRoom = imgName.Substring(wallIndex, imgName.Length - wallIndex);
                                                        // The part from the dot onward, including the
                                                        // extension, is kept unchanged.
                                                        imgName = prevStrAfterUnderScore + decorLevel + strAfterRoom;
                                                    }
                                                }

                                                // Place asset path
                                                imgName = aImagePath + "/" + imgName;

                                                // The list is cleared and refilled so the sub
                                                // element ends with exactly one full path. Any other
                                                // images it listed are dropped.
                                                images.Clear();
                                                images.Add(imgName);
                                                subEle.SetGraphics(images);
                                            }
                                        }
                                    }

                                    // Hide Animation flags
                                    List<SCAnimationPlaceInfo> animInfoList = aUtility.GetAnimationPlaceInfos();
                                    // Placeholders that carry animations are hidden so that static
                                    // schema parts do not show where an animation will later play.
                                    for (int i = 0; i < animInfoList.Count; i++)
                                    {
                                        // mTags holds the child tags of one animation place. An
                                        // info with an empty list hides nothing. Each tag is
                                        // looked up as a direct or nested child of the root
                                        // element.
                                        List<int> placesArray = animInfoList[i].mTags;

                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                            if (null != placeHolderElement)
                                            {
                                                placeHolderElement.SetIsVisible(false);
                                            }
                                        }
                                    }
                                }
                                else if (decorEntitySubType == 8 || decorEntitySubType == 18 || decorEntitySubType == 29
                                            || decorEntitySubType == 10 || decorEntitySubType == 19
                                            || decorEntitySubType == 11 || decorEntitySubType == 22 || decorEntitySubType == 38)
                                {
                                    // The root color is not reset in this branch, unlike the other
                                    // decorative branches.
                                    inElement.ClearGraphics();
                                    // Show/hide parts of schema according to Decoration
                                    List<CRenderElement> subElements = inElement.GetSubElements();
                                    // Each sub element whose first image is bare gets a full path.
                                    // Elements with no images, or whose first image is already an
                                    // asset path, are skipped, so a second call changes nothing.
                                    // No level suffix is changed in this branch.
                                    for (int i = 0,
                                            iLen = subElements.Count; i < iLen; i++)
                                    {
                                        CRenderElement subEle = subElements[i];

                                        List<string> images = subEle.GetGraphics();

                                        if (images.Count > 0 && !SCUtilities.IsAssetPath(images[0]))
                                        {
                                            string imgName = images[0];

                                            // Candle glow always comes from the folder of
                                            // decorative sub type 1, whatever this entity's own
                                            // folder is.
                                            if (images[0].LastIndexOf("candle_glow.png",StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                // Candlelight - Image not shows on cafe table when placed.
                                                string strsPath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
                                                imgName = strsPath + "/" + imgName;
                                            }
                                            else
                                            {
                                                // Every other bare name here joins this entity's own
                                                // folder, with no level rewrite, e.g. "stool.png"
                                                // becomes aImagePath + "/stool.png".
                                                imgName = aImagePath + "/" + imgName;
                                            }

                                            images.Clear();
                                            images.Add(imgName);
                                            subEle.SetGraphics(images);
                                        }
                                    }

                                    // Hide Animation flags
                                    List<SCAnimationPlaceInfo> animInfoList = aUtility.GetAnimationPlaceInfos();
                                    // Animation places are hidden in the same way as in the first
                                    // decorative branch, whether or not an animation is attached
                                    // yet.
                                    for (int i = 0; i < animInfoList.Count; i++)
                                    {
                                        List<int> placesArray = animInfoList[i].mTags;

                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                            if (null != placeHolderElement)
                                            {
                                                placeHolderElement.SetIsVisible(false);
                                            }
                                        }
                                    }
                                }
                                else if (decorEntitySubType == 13)
                                {
                                    // Change the wall image according to the current stove level.

                                    string decorLevel = String.Empty;

                                    // This search is ordinal and culture sensitive (no
                                    // StringComparison). Elsewhere the same kind of search passes
                                    // OrdinalIgnoreCase.
                                    int lastUnderScoreIndex = imageName.LastIndexOf("_");
                                    // decorLevel is the text after the last underscore of the
                                    // entity image name, e.g. "stove_04" gives "04". The wall
                                    // rewrite below inserts it into each wall file name.
                                    if (lastUnderScoreIndex != -1)
                                    {
                                        decorLevel = imageName.Substring(lastUnderScoreIndex + 1, imageName.Length - (lastUnderScoreIndex + 1));
                                    }

                                    inElement.ClearGraphics();
                                    inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    // Show/hide parts of schema according to Decoration
                                    List<CRenderElement> subElements = inElement.GetSubElements();
                                    for (int i = 0,
                                            iLen = subElements.Count; i < iLen; i++)
                                    {
                                        CRenderElement subEle = subElements[i];
                                        List<string> images = subEle.GetGraphics();
                                        // Only sub elements whose first image is bare are
                                        // rewritten. Elements that already hold an asset path keep
                                        // their graphics, which keeps the wall level from being
                                        // applied twice.
                                        if (images.Count > 0 && !SCUtilities.IsAssetPath(images[0]))
                                        {
                                            string imgName = images[0];

                                            // This match uses the overload with no
                                            // StringComparison, so it is case sensitive. A name
                                            // such as "Candle_Glow.png" would not match here and
                                            // would fall to the wall or folder rule.
                                            if (images[0].LastIndexOf("candle_glow.png") != -1)
                                            {
                                                // Candlelight - Image not shows on cafe table when placed.
                                                string strsPath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
                                                imgName = strsPath + "/" + imgName;
                                            }
                                            else if (images[0].LastIndexOf("wall") != -1)
                                            {
                                                // change image name according to current stove level.
                                                lastUnderScoreIndex = imgName.LastIndexOf("_");
                                                // wallIndex marks the dot before the extension. It
                                                // only has to be found, since the split below is
                                                // made at the underscore, not at the dot.
                                                int wallIndex = imgName.LastIndexOf(".");
                                                // A wall name without an underscore or without a dot
                                                // gets no level change. It only gets the folder
                                                // prefix below.
                                                if (lastUnderScoreIndex != -1 && wallIndex != -1)
                                                {
                                                    // Example: with decorLevel "04", "room_wall_02.png"
                                                    // splits into "room_wall" and "_02.png". It then
                                                    // trims to "room_" and rebuilds as "room_04_02.png".
                                                    // The token before the last underscore is replaced,
                                                    // not the final one.
                                                    string prevStrBeforeUnderScore = imgName.Substring(0, lastUnderScoreIndex);
                                                    string strAfterRoom = imgName.Substring(lastUnderScoreIndex, imgName.Length - lastUnderScoreIndex);

                                                    // The second search runs on the prefix only. It
                                                    // finds the underscore before the token to replace,
                                                    // e.g. in "room_wall" it finds the one after "room".
                                                    lastUnderScoreIndex = prevStrBeforeUnderScore.LastIndexOf("_");

                                                    // With no second underscore the whole prefix is
                                                    // kept. The level is then inserted right before the
                                                    // last underscore.
                                                    if (lastUnderScoreIndex != -1)
                                                    {
                                                        // lastUnderScoreIndex + 1 characters are kept so the
                                                        // underscore stays, e.g. "room_wall" becomes
                                                        // "room_". The level is then appended directly.
                                                        prevStrBeforeUnderScore = prevStrBeforeUnderScore.Substring(0, lastUnderScoreIndex + 1);
                                                    }

                                                    imgName = prevStrBeforeUnderScore + decorLevel + strAfterRoom;
                                                }

                                                // The folder is added after the level change. The
                                                // underscore and dot positions used above were
                                                // therefore taken on the bare name, not on the
                                                // folder path.
                                                imgName = aImagePath + "/" + imgName;
                                            }
                                            else
                                            {
                                                // Any other bare name, neither candle glow nor wall,
                                                // just gets this entity's folder.
                                                imgName = aImagePath + "/" + imgName;
                                            }

                                            images.Clear();
                                            images.Add(imgName);
                                            subEle.SetGraphics(images);
                                        }
                                    }
                                }
                                else if (decorEntitySubType == 9 || decorEntitySubType == 30)
                                {
                                    // Hardcoded part of tables
                                    string tableImg = String.Empty;

                                    // The last underscore of the entity image name marks the start
                                    // of the table suffix. This search, like the others in this
                                    // branch, uses the overload with no StringComparison.
                                    int lastUnderScoreIndex = imageName.LastIndexOf("_");
                                    if (lastUnderScoreIndex != -1)
                                    {
                                        // tableImg is the suffix after the last underscore of the
                                        // entity image, e.g. "table_0005" gives "0005".
                                        tableImg = imageName.Substring(lastUnderScoreIndex + 1, imageName.Length - (lastUnderScoreIndex + 1));
                                    }

                                    // The root graphic is cleared so only the schema sub elements
                                    // draw. The color reset follows on a separate step.
                                    inElement.ClearGraphics();


                                    // Reset Color for table
                                    inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);

                                    // Show/hide parts of schema according to Decoration
                                    List<CRenderElement> subElements = inElement.GetSubElements();
                                    for (int i = 0,
                                            iLen = subElements.Count; i < iLen; i++)
                                    {
                                        CRenderElement subEle = subElements[i];
                                        List<string> images = subEle.GetGraphics();

                                        // Sub elements with no images are skipped. Only the first
                                        // image decides whether the element is rewritten.
                                        if (images.Count > 0)
                                        {
                                            string imgName = images[0];

                                            if (!SCUtilities.IsAssetPath(imgName))
                                            {
                                                // These glow images are shared and use fixed folders
                                                // instead of this entity's folder.
                                                if (imgName == "coin_bounce_glow.png")
                                                {
                                                    // The store folder string already ends with a slash,
                                                    // so the bare name is appended with no extra
                                                    // separator, giving
                                                    // "assets/images/store/coin_bounce_glow.png".
                                                    imgName = "assets/images/store/" + imgName;
                                                }
                                                else if (imgName == "car_glow_night.png")
                                                {
                                                    imgName = "assets/images/terrain/" + imgName;
                                                }
                                                else if (imgName == "candle_glow.png")
                                                {
                                                    string strsPath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeDecorative, 1);
                                                    imgName = strsPath + "/" + imgName;
                                                }
                                                else
                                                {

                                                    // Replace image based on current table level
                                                    lastUnderScoreIndex = imgName.LastIndexOf("_");
                                                    // tableIndex is the position of the dot before the
                                                    // extension. The part from it onward is kept as is.
                                                    int tableIndex = imgName.LastIndexOf(".");
                                                    // Example: "table_top_0002.png" with tableImg "0005"
                                                    // becomes "table_top_0005.png". No digit or length
                                                    // check is made here, unlike the candle branch.
                                                    if (lastUnderScoreIndex != -1 && tableIndex != -1)
                                                    {
                                                        // This prefix includes the last underscore, e.g.
                                                        // "table_top_" from "table_top_0002.png".
                                                        string prevStrBeforeUnderScore = imgName.Substring(0, lastUnderScoreIndex + 1);
                                                        string strAfterRoom = imgName.Substring(tableIndex, imgName.Length - tableIndex);

                                                        // When the entity image name had no underscore,
                                                        // tableImg is empty and the suffix is dropped, e.g.
                                                        // "table_top_0002.png" becomes "table_top_.png".
                                                        imgName = prevStrBeforeUnderScore + tableImg + strAfterRoom;
                                                    }

                                                    // The folder is added only after the suffix swap, so
                                                    // the index math above sees only the bare name.
                                                    imgName = aImagePath + "/" + imgName;
                                                }

                                                images.Clear();
                                                images.Add(imgName);
                                                subEle.SetGraphics(images);
                                            }
                                        }
                                    }
                                }
                                else if (decorEntitySubType == 36)
                                {
                                    //foodcart
                                    inElement.ClearGraphics();
                                    inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    // Show/hide parts of schema according to Decoration
                                    Dictionary<string, List<int>>.KeyCollection keyColl = aUtility.GetOutputPlaces().Keys;
                                    // Every output place of this sub type is hidden. No key gets
                                    // special handling, unlike the first branch and sub type 37.
                                    for (int i = 0; i < keyColl.Count; i++)
                                    {
                                        string key = keyColl.ElementAt(i);
                                        List<int> placesArray = aUtility.GetOutputPlaces()[key];

                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                            if (null != placeHolderElement)
                                            {
                                                placeHolderElement.SetIsVisible(false);
                                            }
                                        }
                                    }

                                    // Unlike most branches, the asset path check here comes after
                                    // the possible rename, so the renamed file also gets the
                                    // folder prefix.
                                    List<CRenderElement> subElements = inElement.GetSubElements();
                                    for (int i = 0; i < subElements.Count; i++)
                                    {
                                        CRenderElement subEle = subElements[i];
                                        List<string> images = subEle.GetGraphics();

                                        if (images.Count > 0)
                                        {
                                            string imgName = images[0];
                                            // This file name is replaced by the entity's own image
                                            // name plus ".png". The result then gets the normal
                                            // folder prefix.
                                            if (imgName == "pool_chair_blue.png")
                                            {
                                                imgName = imageName + ".png";
                                            }
                                            // Only bare names are rewritten and written back. A
                                            // sub element whose first image is already a full path
                                            // keeps its whole list unchanged.
                                            if (!SCUtilities.IsAssetPath(imgName))
                                            {
                                                imgName = aImagePath + "/" + imgName;
                                                images.Clear();
                                                images.Add(imgName);
                                                subEle.SetGraphics(images);
                                            }
                                        }
                                    }
                                }
                                else if (decorEntitySubType == 37)
                                {
                                    //pool recipe request
                                    inElement.ClearGraphics();
                                    inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    // Show/hide parts of schema according to Decoration
                                    Dictionary<string, List<int>>.KeyCollection keyColl = aUtility.GetOutputPlaces().Keys;
                                    // Every output place is hidden first. popup and popup_r places
                                    // then get their callout content below, but they are never
                                    // made visible here, so they stay hidden.
                                    for (int i = 0; i < keyColl.Count; i++)
                                    {
                                        string key = keyColl.ElementAt(i);
                                        List<int> placesArray = aUtility.GetOutputPlaces()[key];

                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                            if (null != placeHolderElement)
                                            {
                                                placeHolderElement.SetIsVisible(false);
                                            }
                                        }
                                        // The "popup" callout schema is loaded only once, while
                                        // m_Container is null. Repeated calls only reapply the
                                        // text configs and clear the progress graphic.
                                        if (key == "popup")
                                        {
                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    if (placeHolderElement.m_Container == null)
                                                    {
                                                        // The callout content is loaded into the placeholder
                                                        // from the named schema path, in the tile map
                                                        // scene's render scene. Its own graphic and tint are
                                                        // then cleared, so only the loaded content draws
                                                        // once it is shown.
                                                        SCSchemaManager.Instance.LoadSceneSchemaForElement(placeHolderElement, Instance.GetTileMapScene().renderScene, "terrain/recipe_request_callout");
                                                        placeHolderElement.SetIsVisible(false);
                                                        placeHolderElement.ClearGraphics();
                                                        placeHolderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                                    }
                                                    // The text configs are applied on every call so that
                                                    // localized text stays current after reloads. The
                                                    // tags are children inside the callout schema loaded
                                                    // above.
                                                    CTextImageElement textElement = placeHolderElement.ChildWithTag<CTextImageElement>(13511);
                                                    // Each text config is applied to a child found by a
                                                    // fixed tag inside the loaded callout. The three
                                                    // tags are paired one to one with the three config
                                                    // names.
                                                    SCTextConfigManager.Instance().ApplyConfigToTextElement(textElement, "pp_rcp_rq_ned");
                                                    textElement = placeHolderElement.ChildWithTag<CTextImageElement>(13512);
                                                    SCTextConfigManager.Instance().ApplyConfigToTextElement(textElement, "pp_rcp_rq_btn");
                                                    textElement = placeHolderElement.ChildWithTag<CTextImageElement>(13351);
                                                    SCTextConfigManager.Instance().ApplyConfigToTextElement(textElement, "pp_rcp_rq_hve");

                                                    // The child tagged 11513 has its graphic and tint
                                                    // cleared on every call, so the callout starts from
                                                    // a blank state each time this runs.
                                                    CRenderElement progress = placeHolderElement.ChildWithTag((uint)11513);
                                                    if (progress != null)
                                                    {
                                                        progress.ClearGraphics();
                                                        progress.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                                    }
                                                }
                                            }
                                        }
                                        else if (key == "popup_r")
                                        {
                                            //recipe
                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    if (placeHolderElement.m_Container == null)
                                                    {
                                                        SCSchemaManager.Instance.LoadSceneSchemaForElement(placeHolderElement, Instance.GetTileMapScene().renderScene, "terrain/pool_recipe_callout");
                                                        placeHolderElement.SetIsVisible(false);
                                                        placeHolderElement.ClearGraphics();
                                                        placeHolderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);

                                                        // The guide animation is added to the recipe callout
                                                        // right after its schema loads, inside the same
                                                        // m_Container check. It is therefore added only once
                                                        // per placeholder.
                                                        SCSchemaManager.Instance.LoadGuideAnimationForElement(placeHolderElement, "guide/attribute_tutorial_bounce");
                                                        // The bounce guide animation is loaded paused. Other
                                                        // code is expected to resume it when the recipe
                                                        // callout is shown.
                                                        placeHolderElement.PauseAnimations();
                                                    }

                                                    // The child tagged 11553 is blanked on every call,
                                                    // in the same way as the tagged child in the popup
                                                    // callout.
                                                    CRenderElement engagement = placeHolderElement.ChildWithTag((uint)11553);
                                                    if (engagement != null)
                                                    {
                                                        engagement.ClearGraphics();
                                                        engagement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    List<CRenderElement> subElements = inElement.GetSubElements();
                                    for (int i = 0; i < subElements.Count; i++)
                                    {
                                        CRenderElement subEle = subElements[i];
                                        List<string> images = subEle.GetGraphics();
                                        // Every image of each sub element is prefixed, not just
                                        // the first. The list is written back even when nothing in
                                        // it changed.
                                        for (int j = 0; j < images.Count; j++)
                                        {
                                            string imgName = images[j];

                                            if (!SCUtilities.IsAssetPath(imgName))
                                            {
                                                imgName = aImagePath + "/" + imgName;
                                                images[j] = imgName;
                                            }
                                        }
                                        subEle.SetGraphics(images);
                                    }
                                }
                            }
                            else
                            {
                                // Without a detail schema, only these four sub types get a root
                                // image. Other decorative sub types keep whatever graphics the
                                // element already had.
                                if (decorEntitySubType == 1 || decorEntitySubType == 7 || decorEntitySubType == 34 || decorEntitySubType == 35)
                                {

                                    // Add asset data path to all decoration images
                                    List<string> images = inElement.GetGraphics();
                                    // Without a detail schema the root element shows a single full
                                    // path image in white.
                                    string imgName = aImagePath + "/" + aUtility.GetImageName(0);
                                    // Any earlier root images are dropped, leaving only the full
                                    // path of image 0, e.g. aImagePath + "/" + GetImageName(0).
                                    images.Clear();
                                    images.Add(imgName);
                                    inElement.SetGraphics(images);
                                    inElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                                }
                            }

                            // This runs for every decorative entity, with or without a detail
                            // schema. It hides the night variant so the day look is the default.
                            Dictionary<string, List<int>> outputPlaces = aUtility.GetOutputPlaces();
                            // The output places are fetched once into a local, but the list for
                            // night_mode is fetched again from the entity inside the loop.
                            Dictionary<string, List<int>>.KeyCollection colleKeys = outputPlaces.Keys;
                            for (int ind = 0; ind < colleKeys.Count; ind++)
                            {
                                string key = colleKeys.ElementAt(ind);
                                // Only night_mode places are touched here. All other keys keep the
                                // visibility set by the branch above.
                                if (key == "night_mode")
                                {
                                    List<int> placesArray = aUtility.GetOutputPlaces()[key];

                                    for (int j = 0; j < placesArray.Count; j++)
                                    {
                                        CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                        if (null != placeHolderElement)
                                        {
                                            placeHolderElement.SetIsVisible(false);
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    // Storage has no animation place handling. Only image paths change, plus the
                    // hiding of the stages places when there is a detail schema.
                    case SCGameEntityTypes.eSCGameEntityTypeStorage:
                        {
                            if (aUtility.UsesDetailSchema())
                            {
                                // Storage uses the same prefix rule as the other detail schemas.
                                // After that it hides the "stages" placeholders, which are shown
                                // elsewhere as the stock changes.
                                inElement.ClearGraphics();
                                inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);

                                List<CRenderElement> subElements = inElement.GetSubElements();
                                // A bare first image is replaced by one full path and the rest of
                                // the list is dropped. Elements whose first image is already an
                                // asset path keep all their images.
                                for (int i = 0; i < subElements.Count; i++)
                                {
                                    CRenderElement subEle = subElements[i];
                                    List<string> images = subEle.GetGraphics();

                                    if (images.Count > 0)
                                    {
                                        string imgName = images[0];

                                        if (!SCUtilities.IsAssetPath(imgName))
                                        {
                                            imgName = aImagePath + "/" + imgName;

                                            images.Clear();
                                            images.Add(imgName);
                                            subEle.SetGraphics(images);
                                        }
                                    }
                                }

                                // Output places are scanned for the stages key only. Every other
                                // key keeps the visibility the schema gave it.
                                Dictionary<string, List<int>> outputPlaces = aUtility.GetOutputPlaces();
                                Dictionary<string, List<int>>.KeyCollection colleKeys = outputPlaces.Keys;
                                for (int ind = 0; ind < colleKeys.Count; ind++)
                                {
                                    string key = colleKeys.ElementAt(ind);
                                    if (key == "stages")
                                    {
                                        List<int> placesArray = aUtility.GetOutputPlaces()[key];

                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                            if (null != placeHolderElement)
                                            {
                                                placeHolderElement.SetIsVisible(false);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Add asset data path to all decoration images
                                string imgName = aUtility.GetImageName(0);
                                imgName = aImagePath + "/" + imgName;
                                // With a simple schema the root holds one image and is set to
                                // white so it is not tinted.
                                inElement.SetGraphics(SCUtilities.GetStringArray(imgName));
                                inElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                            }
                        }
                        break;
                    // Farm items have no output place or animation place handling. Only image
                    // paths change, with the same prefix rule as storage.
                    case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
                        {
                            if (aUtility.UsesDetailSchema())
                            {
                                inElement.ClearGraphics();
                                // Show/hide parts of schema according to Decoration
                                inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                List<CRenderElement> subElements = inElement.GetSubElements();
                                for (int i = 0; i < subElements.Count; i++)
                                {
                                    CRenderElement subEle = subElements[i];
                                    List<string> images = subEle.GetGraphics();

                                    if (images.Count > 0)
                                    {
                                        string imgName = images[0];

                                        if (!SCUtilities.IsAssetPath(imgName))
                                        {
                                            imgName = aImagePath + "/" + imgName;

                                            images.Clear();
                                            images.Add(imgName);
                                            subEle.SetGraphics(images);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Add asset data path to only gardenground images
                                string imgName = aUtility.GetImageName(0);
                                imgName = aImagePath + "/" + imgName;
                                // Unlike storage, the color is not reset here, so any earlier tint
                                // on the element stays.
                                inElement.SetGraphics(SCUtilities.GetStringArray(imgName));
                            }
                        }
                        break;

                    // After the paths are fixed, animation places are hidden and output places are
                    // set by key. Keys not named in the chain below keep their visibility.
                    case SCGameEntityTypes.eSCGameEntityTypeSpecial:
                        {
                            if (aUtility.UsesDetailSchema())
                            {
                                inElement.ClearGraphics();
                                // Show/hide parts of schema according to Decoration

                                inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                List<CRenderElement> subElements = inElement.GetSubElements();
                                for (int i = 0; i < subElements.Count; i++)
                                {
                                    CRenderElement subEle = subElements[i];
                                    List<string> images = subEle.GetGraphics();

                                    if (images.Count > 0)
                                    {
                                        string imgName = images[0];

                                        if (!SCUtilities.IsAssetPath(imgName))
                                        {
                                            imgName = aImagePath + "/" + imgName;

                                            images.Clear();
                                            images.Add(imgName);
                                            subEle.SetGraphics(images);
                                        }
                                    }
                                }
                                {

                                    // Hide Animation flags
                                    List<SCAnimationPlaceInfo> animInfoList = aUtility.GetAnimationPlaceInfos();
                                    // Every tag of each animation place is hidden, even if an
                                    // animation is already attached. The appliance case, by
                                    // contrast, hides only places with no container.
                                    for (int i = 0; i < animInfoList.Count; i++)
                                    {
                                        List<int> placesArray = animInfoList[i].mTags;

                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                            if (null != placeHolderElement)
                                            {
                                                placeHolderElement.SetIsVisible(false);
                                            }
                                        }
                                    }

                                    Dictionary<string, List<int>> outputPlaces = aUtility.GetOutputPlaces();
                                    Dictionary<string, List<int>>.KeyCollection colleKeys = outputPlaces.Keys;
                                    // Keys are taken by position from the key collection. Each key
                                    // goes through the else-if chain at most once per pass, so a
                                    // key gets only the first matching treatment.
                                    for (int ind = 0; ind < colleKeys.Count; ind++)
                                    {
                                        string key = colleKeys.ElementAt(ind);
                                        if (key == "night_mode")
                                        {
                                            List<int> placesArray = aUtility.GetOutputPlaces()[key];

                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    placeHolderElement.SetIsVisible(false);
                                                }
                                            }
                                        }
                                        else if (key == "locked")
                                        {
                                            // locked is the one key in this chain whose places are
                                            // shown. All other handled keys are hidden.
                                            List<int> placesArray = aUtility.GetOutputPlaces()[key];

                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    // "locked" parts start visible and "unlocked" parts
                                                    // start hidden. Entities therefore show as locked
                                                    // until other code switches them.
                                                    placeHolderElement.SetIsVisible(true);
                                                }
                                            }
                                        }
                                        else if (key == "unlocked")
                                        {
                                            List<int> placesArray = aUtility.GetOutputPlaces()[key];

                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    placeHolderElement.SetIsVisible(false);
                                                }
                                            }
                                        }
                                        else if (key == "actor")
                                        {
                                            List<int> placesArray = aUtility.GetOutputPlaces()[key];

                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    placeHolderElement.SetIsVisible(false);
                                                }
                                            }
                                        }
                                        else if (key == "popup")
                                        {
                                            List<int> placesArray = aUtility.GetOutputPlaces()[key];
                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    placeHolderElement.SetIsVisible(false);
                                                }
                                            }
                                        }
                                        else if (key == "cust_pos" || key == "recipe_pos")
                                        {
                                            // cust_pos and recipe_pos places are hidden together
                                            // in one block.
                                            List<int> placesArray = aUtility.GetOutputPlaces()[key];
                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    placeHolderElement.SetIsVisible(false);
                                                }
                                            }
                                        }
                                        else if (key == "icon")
                                        {
                                            // Each icon place is hidden and then moved to the
                                            // gameplay scene folder. It keeps only its file name
                                            // from the current graphic.
                                            List<int> placesArray = aUtility.GetOutputPlaces()[key];

                                            for (int j = 0; j < placesArray.Count; j++)
                                            {
                                                CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                                if (null != placeHolderElement)
                                                {
                                                    placeHolderElement.SetIsVisible(false);

                                                    //Banquet Hall - Requests icon displayed in other languages are displaying in English.
                                                    //change schema config conetnt and graphic
                                                    aImagePath = "assets/images/ui_graphics/gameplay_scene";
                                                    // aImagePath now points at the gameplay scene
                                                    // folder. It keeps that value for the rest of this
                                                    // case, so every later icon place uses the same
                                                    // folder.
                                                    List<string> images = placeHolderElement.GetGraphics();
                                                    if (images.Count > 0)
                                                    {
                                                        string imgName = images[0];
                                                        // When there is no slash, LastIndexOf returns -1 and
                                                        // Substring starts at 0, so the whole name is kept.
                                                        int index = imgName.LastIndexOf("/");
                                                        imgName = imgName.Substring(index + 1, imgName.Length - (index + 1));
                                                        // The icon keeps only its file name under the new
                                                        // folder, e.g. "x/y/icon.png" becomes
                                                        // "assets/images/ui_graphics/gameplay_scene/icon.png".
                                                        // Because the old folder is stripped first, running
                                                        // this again gives the same path.
                                                        imgName = aImagePath + "/" + imgName;

                                                        images.Clear();
                                                        images.Add(imgName);
                                                        placeHolderElement.SetGraphics(images);
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // Add asset data path to only gardenground images
                                string imgName = aUtility.GetImageName(0);
                                imgName = aImagePath + "/" + imgName;
                                // Special entities without a detail schema get one root image. The
                                // color is not reset, so any tint on the element stays.
                                inElement.SetGraphics(SCUtilities.GetStringArray(imgName));
                            }

                        }
                        break;

                    // Appliances hide empty animation places, point the default recipe image at
                    // the recipe folder, and hide the actor places and chef markers.
                    case SCGameEntityTypes.eSCGameEntityTypeAppliance:
                        {
                            if (aUtility.UsesDetailSchema())
                            {
                                inElement.ClearGraphics();
                                // Show/hide parts of schema according to Decoration
                                inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                List<CRenderElement> subElements = inElement.GetSubElements();
                                for (int i = 0; i < subElements.Count; i++)
                                {
                                    CRenderElement subEle = subElements[i];
                                    List<string> images = subEle.GetGraphics();

                                    if (images.Count > 0)
                                    {
                                        string imgName = images[0];

                                        if (!SCUtilities.IsAssetPath(imgName))
                                        {
                                            imgName = aImagePath + "/" + imgName;

                                            images.Clear();
                                            images.Add(imgName);
                                            subEle.SetGraphics(images);
                                        }
                                    }
                                }

                                // Animation places are handled after the sub element paths are
                                // set. The m_Container check below keeps any already loaded
                                // animation visible.
                                List<SCAnimationPlaceInfo> animInfoList = aUtility.GetAnimationPlaceInfos();
                                for (int i = 0; i < animInfoList.Count; i++)
                                {
                                    List<int> placesArray = animInfoList[i].mTags;

                                    for (int j = 0; j < placesArray.Count; j++)
                                    {
                                        CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j]);
                                        if (null != placeHolderElement)
                                        {
                                            // Placeholders that already hold a loaded animation
                                            // container stay as they are. Only empty ones are
                                            // hidden.
                                            if (null == placeHolderElement.m_Container)
                                            {
                                                placeHolderElement.SetIsVisible(false);
                                            }
                                        }
                                    }
                                }

                                // Recipe images use the recipe folder of sub type 0, not the
                                // appliance folder.
                                string recipePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeRecipe, 0);
                                // The output place dictionary is read once and indexed directly in
                                // this case. The decorative case calls GetOutputPlaces again for
                                // each key.
                                Dictionary<string, List<int>> outputPlaces = aUtility.GetOutputPlaces();
                                // Show/hide cooking recipe
                                Dictionary<string, List<int>>.KeyCollection keyColl = outputPlaces.Keys;
                                for (int i = 0; i < keyColl.Count; i++)
                                {
                                    string key = keyColl.ElementAt(i);
                                    if (key == "cooked_recipe")
                                    {
                                        List<int> placesArray = outputPlaces[key];
                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            // All lookups in this output place pass call
                                            // ChildWithTag with a false second argument. The other
                                            // cases use the one argument form, apart from the
                                            // store and terrain animation lookups.
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j], false);
                                            if (null != placeHolderElement)
                                            {
                                                // Hide cooked recipe schema until cooked
                                                placeHolderElement.SetIsVisible(false);
                                            }
                                        }
                                    }
                                    else if (key == "default_recipe")
                                    {
                                        List<int> placesArray = outputPlaces[key];
                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j], false);
                                            if (null != placeHolderElement)
                                            {
                                                // Show default_recipe schema
                                                placeHolderElement.SetIsVisible(true);
                                                List<string> images = placeHolderElement.GetGraphics();
                                                // A default recipe place with no image is hidden
                                                // again at once. The place is therefore shown only
                                                // when it has a graphic to draw.
                                                if (images.Count > 0)
                                                {
                                                    string imgName = images[0];
                                                    // Only the file name of the current graphic is kept.
                                                    // This lets the call run again on an element that
                                                    // already has a full path.
                                                    imgName = recipePath + "/" + SCUtilities.LastPathComponent(imgName);

                                                    images.Clear();
                                                    images.Add(imgName);
                                                    placeHolderElement.SetGraphics(images);
                                                }
                                                else
                                                {
                                                    placeHolderElement.SetIsVisible(false);
                                                }
                                            }
                                        }
                                    }
                                    else if (key == "actor")
                                    {
                                        List<int> placesArray = outputPlaces[key];

                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j], false);
                                            if (null != placeHolderElement)
                                            {
                                                placeHolderElement.SetIsVisible(false);
                                            }
                                        }
                                    }
                                    else if (key == "chef_cook_pos" || key == "chef_cutting_pos")
                                    {
                                        // Both chef position keys are handled alike. Each place is
                                        // hidden and has its graphics cleared.
                                        List<int> placesArray = outputPlaces[key];

                                        for (int j = 0; j < placesArray.Count; j++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[j], false);
                                            if (null != placeHolderElement)
                                            {
                                                placeHolderElement.SetIsVisible(false);
                                                // Chef position markers are cleared as well as
                                                // hidden, so their marker graphics never render.
                                                placeHolderElement.ClearGraphics();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Add asset data path to only gardenground images
                                string imgName = aUtility.GetImageName(0);
                                imgName = aImagePath + "/" + imgName;
                                inElement.SetGraphics(SCUtilities.GetStringArray(imgName));
                            }
                        }
                        break;

                    // Entities reach this case only after passing the SCUtilityItem check above.
                    // Actors that are not utility items are handled in the else branch at the end
                    // instead.
                    case SCGameEntityTypes.eSCGameEntityTypeActor:

                        // A direct cast is used, so an actor entity that is not a
                        // SCCharacterEntity raises InvalidCastException here instead of giving
                        // null.
                        SCCharacterEntity ch = (SCCharacterEntity)inEntity;

                        // Only these three character types get a chef image path. Other actors are
                        // left unchanged.
                        if (ch.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeFemaleChef || ch.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeMaleChef || ch.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeMaleLineCook)
                        {
                            // Add asset data path to only spinner images
                            string imgName = ch.GetImageName(0);
                            // The chef image path is built from kSCImagePath and the fixed chefs
                            // folder, not from aImagePath. It uses the same form as the
                            // non-utility character branch at the end.
                            imgName = SCDefaults.kSCImagePath + "/chefs/" + imgName;
                            inElement.SetGraphics(SCUtilities.GetStringArray(imgName));
                        }
                        break;

                    // Stores first set up the Spine skeleton and a bone-following label. They then
                    // prefix sub element paths, restart preloaded animations and set output places
                    // by key. Sub type 3 finally hides every sub element.
                    case SCGameEntityTypes.eSCGameEntityTypeStore:
                        {
                            if (aUtility.UsesDetailSchema())
                            {
                                /// randomize the animation
                                SkeletonAnimation skelAnim = null;
                                // The skeleton's game object is kept separately because the label
                                // holder is parented under it, and the old label is searched for
                                // among its children.
                                GameObject skelAnimGameObj = null;
                                // The skeleton is looked up two levels down, under the first child
                                // of the parent game object. When there is no parent object, it is
                                // looked up under the element's own transform. The first path does
                                // not check that the child has a SkeletonAnimation, so skelAnim
                                // can still be null.
                                if (inElement.mParGameObject != null && inElement.mParGameObject.transform.childCount > 1)
                                {
                                    skelAnimGameObj = inElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                                    skelAnim = skelAnimGameObj.GetComponent<SkeletonAnimation>();
                                }
                                else if (inElement.mParGameObject == null && inElement.transform.childCount > 1 && inElement.transform.GetChild(0).childCount > 0 && inElement.transform.GetChild(0).GetChild(0).GetComponent<SkeletonAnimation>() != null)
                                {
                                    skelAnimGameObj = inElement.transform.GetChild(0).GetChild(0).gameObject;
                                    skelAnim = skelAnimGameObj.GetComponent<SkeletonAnimation>();
                                }
                                if (skelAnim != null)
                                {
                                    // The "day" skin is set only when the skeleton data defines
                                    // it. SetSlotsToSetupPose makes the new skin's attachments
                                    // show at once.
                                    if (skelAnim.skeleton != null && skelAnim.skeleton.data != null && skelAnim.skeleton.data.FindSkin("day") != null)
                                    {
                                        skelAnim.skeleton.SetSkin("day");
                                        skelAnim.skeleton.SetSlotsToSetupPose();
                                    }
                                    // Only entities allowed by CanLoopSpineAnimationWithEntityId
                                    // get the loop. Others keep whatever animation the skeleton
                                    // already runs.
                                    if (SCGameEntityManager.Instance.CanLoopSpineAnimationWithEntityId(aUtility.GetEntityID()))
                                    {
                                        // The loop animation is looked up in the skeleton data so
                                        // its duration can bound the random start offset below.
                                        // Without a "loop" animation, track 0 is left as it is.
                                        Spine.Animation skelAnimData = skelAnim.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop");
                                        if (skelAnimData != null)
                                        {
                                            skelAnim.state.SetAnimation(0, "loop", true);
                                            // Advancing the state by a random time inside one loop
                                            // length starts each copy at a different phase.
                                            // Without it, identical stores animate in sync.
                                            skelAnim.state.Update(UnityEngine.Random.Range(0f, skelAnimData.Duration));
                                        }
                                    }

                                    /// add the label over the store
                                    Spine.Slot locationSlot = skelAnim.skeleton.FindSlot("text_location");
                                    // Without a text_location slot, no label is built and any old
                                    // label is left in place.
                                    if (locationSlot != null)
                                    {
                                        // A label from an earlier call carries the slot's name. It
                                        // is removed before a new one is made so labels do not
                                        // stack. It is deactivated first because Destroy only
                                        // takes effect at the end of the frame.
                                        Transform previousCold = skelAnimGameObj.transform.Find(locationSlot.Data.Name);
                                        if (previousCold != null)
                                        {
                                            previousCold.gameObject.SetActive(false);
                                            UnityEngine.Object.Destroy(previousCold.gameObject);
                                        }

                                        // Only a region attachment gives the X and Y offsets used
                                        // for the anchor below. A slot with another attachment
                                        // kind, or with none, gets no new label, although an old
                                        // one has already been removed.
                                        Spine.RegionAttachment generalAttach = locationSlot.Attachment as Spine.RegionAttachment;
                                        if (generalAttach != null)
                                        {
                                            // The new object follows the slot's bone, so the label
                                            // moves with the animated sign.
                                            GameObject spineBoneGameObj = new GameObject(locationSlot.Data.Name, new Type[] {
                                            typeof(SpriteRenderer), typeof(BoneFollower)
                                            });
                                            // SetParent is used without the false flag, so the
                                            // holder keeps its world position when it is moved
                                            // under the skeleton object. The holder carries the
                                            // slot's name, and the Find above uses that name on
                                            // the next call.
                                            spineBoneGameObj.transform.SetParent(skelAnimGameObj.transform);
                                            BoneFollower spineBoneFollower = spineBoneGameObj.GetComponent<BoneFollower>();
                                            // BoneFollower is given the renderer of this skeleton
                                            // and the slot's bone, so it tracks that bone on each
                                            // update. followLocalScale lets the label scale along
                                            // with the bone.
                                            spineBoneFollower.SkeletonRenderer = skelAnim.GetComponent<SkeletonRenderer>();
                                            spineBoneFollower.bone = locationSlot.Bone;
                                            spineBoneFollower.followLocalScale = true;
                                            // Skeleton flips are not followed by the label.
                                            spineBoneFollower.followSkeletonFlip = false; // Hide all label over store until store flips to day
                                            // NST_Point16_Market_Cloths_Sign

                                            CRenderElement attachRender = new GameObject().AddComponent<CRenderElement>();
                                            attachRender.transform.SetParent(spineBoneGameObj.transform, false);
                                            // The box's own tint is clear, so only the text drawn
                                            // inside it shows. The sorting layer is copied from
                                            // the store element so the label draws in the same
                                            // layer.
                                            attachRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                            attachRender.SortingLayer = inElement.SortingLayer;

                                            CTextImageElement labelText = new GameObject().AddComponent<CTextImageElement>();
                                            // The vertical flip counters the y axis of the render
                                            // system against Unity's y axis under the bone.
                                            labelText.renderElement.SetScaleValue(CGeometry.CPointMake(1f, -1f));
                                            // The text's render element becomes a child of the
                                            // box, and false is passed as the second argument.
                                            // Visibility is set after it is attached.
                                            attachRender.AddChild(labelText.renderElement, false);
                                            labelText.renderElement.SetIsVisible(true);
                                            // This is the default label box. Some sub types
                                            // override its size and offset below.
                                            CRect renderRect = CGeometry.CRectMake(0, 0, 220, 50);

                                            // fontReduceSize stays 0 for sub types without their
                                            // own value, so their iPad font size is unchanged. pos
                                            // stays at zero for sub type 3.
                                            uint fontReduceSize = 0;
                                            CPoint pos = CGeometry.CPointZero;
                                            // Sub type 3 keeps the default 220 by 50 box and a
                                            // zero offset. It only gets its text config and an
                                            // iPad reduction of 13.
                                            if (aUtility.GetEntitySubType() == 3)
                                            {
                                                SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "chef_store_hdr");
                                                fontReduceSize = 13;
                                            }
                                            else if (aUtility.GetEntitySubType() == 1)
                                            {
                                                renderRect = CGeometry.CRectMake(0, 0, 280, 80);
                                                SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "dairy_store_hdr");
                                                pos.x = 10;
                                                pos.y = 20;
                                                fontReduceSize = 24;
                                                if (!SCUtilities.IsDeviceIPad() && labelText != null)
                                                {
                                                    // On non iPad devices the font is reduced here,
                                                    // right after the config is applied. The iPad
                                                    // reduction is applied after the frame is set.
                                                    labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - 8, true);
                                                }
                                            }
                                            else if (aUtility.GetEntitySubType() == 2)
                                            {
                                                // The meat label uses the same 280 by 80 box as
                                                // dairy, with a smaller offset of 5, 5, and shrinks
                                                // by 10 instead of 8 off iPad.
                                                renderRect = CGeometry.CRectMake(0, 0, 280, 80);
                                                SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "meat_store_hdr");
                                                fontReduceSize = 25;
                                                pos.x = 5;
                                                pos.y = 5;
                                                if (!SCUtilities.IsDeviceIPad() && labelText != null)
                                                {
                                                    labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - 10, true);
                                                }
                                            }
                                            else if (aUtility.GetEntitySubType() == 4)
                                            {
                                                // Sub type 4 uses the widest box, 300 by 80, and a
                                                // negative offset. It is skewed instead of getting a
                                                // size change off iPad, and shrinks by 12 on iPad.
                                                renderRect = CGeometry.CRectMake(0, 0, 300, 80);
                                                SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "super_market_hdr");
                                                fontReduceSize = 12;
                                                pos.x = -20;
                                                pos.y = -10;
                                                labelText.renderElement.SetSkewValue(CGeometry.CPointMake(-0.1f, -0.1f));
                                            }

                                            attachRender.SetFrame(renderRect);
                                            // The anchor centers the box on the attachment's
                                            // offset, plus pos. Example: with attachment X = 100,
                                            // width 220 and pos.x 0, the x anchor is -(100 - 110 +
                                            // 0) = 10.
                                            attachRender.SetAnchorPoint(
                                                    CGeometry.CPointMake(-(generalAttach.X - renderRect.size.width * 0.5f + pos.x),
                                                        -(generalAttach.Y - renderRect.size.height * 0.5f + pos.y)));
                                            // The text gets the same rect as its box, so it fills
                                            // the box. The box is placed by the anchor set just
                                            // above.
                                            labelText.renderElement.SetFrame(renderRect);
                                            if (SCUtilities.IsDeviceIPad() && labelText != null)
                                            {
                                                // On iPad the sub type's reduction is taken off the
                                                // configured size, e.g. a configured 40 with sub
                                                // type 1 gives 40 - 24 = 16.
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - fontReduceSize, true);
                                            }
                                            // The label is owned by attachRender through AddChild,
                                            // so the local reference is released here.
                                            labelText.renderElement.Release();
                                        }
                                    }
                                }
                                // The root graphic and tint are cleared only after the Spine and
                                // label setup. The sub elements are then prefixed as in the other
                                // cases.
                                inElement.ClearGraphics();
                                // Show/hide parts of schema according to Decoration
                                inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                List<CRenderElement> subElements = inElement.GetSubElements();
                                for (int i = 0; i < subElements.Count; i++)
                                {
                                    CRenderElement subEle = subElements[i];
                                    List<string> images = subEle.GetGraphics();

                                    if (images.Count > 0)
                                    {
                                        string imgName = images[0];

                                        if (!SCUtilities.IsAssetPath(imgName))
                                        {
                                            imgName = aImagePath + "/" + imgName;

                                            images.Clear();
                                            images.Add(imgName);
                                            subEle.SetGraphics(images);
                                        }
                                    }
                                }

                                // Only animation place infos flagged as preloaded get an animation
                                // here. Other infos are not touched by this case.
                                List<SCAnimationPlaceInfo> infos = aUtility.GetAnimationPlaceInfos();
                                for (int x = 0; x < infos.Count; x++)
                                {
                                    // Only preloaded animation infos are attached here. Others are
                                    // loaded elsewhere.
                                    if (infos[x].mIsPreloaded)
                                    {
                                        string name = infos[x].mAnimName;
                                        List<int> placesArray = infos[x].mTags;

                                        for (int y = 0; y < placesArray.Count; y++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[y], false);
                                            if (null != placeHolderElement)
                                            {
                                                // Only the smoke animation loads from the appliance
                                                // folder; the store's other animations keep its own.
                                                string animImagePath = aImagePath;
                                                if (name == "appliances/smoke_anim")
                                                {
                                                    animImagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);
                                                }
                                                // The animation is loaded only once per placeholder.
                                                // On later calls, the loop below just restarts the
                                                // animations already attached.
                                                if (placeHolderElement.m_Container == null)
                                                {
                                                    // [Scrimp] Error message when attempting to level up store
                                                    SCSchemaManager.Instance.LoadAnimationForElement(placeHolderElement, mTilemapScene.renderScene, name, string.Empty, animImagePath, true);
                                                }
                                                // The list holds every animation attached to the
                                                // placeholder, including one loaded by an earlier
                                                // call. Each is restarted, so a repeated call starts
                                                // all of them from the beginning again.
                                                List<CAnimation> animations = placeHolderElement.Animations();
                                                for (int j = 0; j < animations.Count; j++)
                                                {
                                                    // A direct cast throws when the animation is not a
                                                    // CSegmentedAnimation, so the null check below never
                                                    // sees a wrong type.
                                                    CSegmentedAnimation sAnimation = (CSegmentedAnimation)animations[j];
                                                    if (null != sAnimation)
                                                    {
                                                        sAnimation.UpdateToNextFrame();
                                                        // Each animation restarts from the "begin" segment
                                                        // and runs unpaused.
                                                        sAnimation.PlayAnimation("stop", "begin", true);
                                                        sAnimation.StartNamedAniamtion();
                                                        sAnimation.SetIsPaused(false);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                {
                                    Dictionary<string, List<int>> outputPlaces = aUtility.GetOutputPlaces();
                                    {
                                        // foreach is used over the key and value pairs, which
                                        // avoids the repeated key lookups of the other cases. The
                                        // dictionary must not change while this loop runs.
                                        foreach (KeyValuePair<string, List<int>> pair in outputPlaces)
                                        {
                                            if (pair.Key == "night_mode")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "de_state")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "popup")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "store_text")
                                            {
                                                // store_text places are treated as text elements.
                                                // Each gets a text config and a guide animation
                                                // chosen by sub type, and an iPad size reduction.
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement textElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != textElement)
                                                    {
                                                        // Rotation is reset before the skew guide animation
                                                        // is loaded, so the skew starts from an unrotated
                                                        // frame.
                                                        textElement.SetRotationAngle(0);
                                                        //Use the configure font and size
                                                        uint fontReduceSize = 10;
                                                        // The cast to Component gives access to the
                                                        // element's game object, whose CTextImageElement
                                                        // component holds the text. GetComponent returns
                                                        // null when there is none, and the iPad checks below
                                                        // test for that.
                                                        CTextImageElement labelText = ((Component)textElement).gameObject.GetComponent<CTextImageElement>();
                                                        if (aUtility.GetEntitySubType() == 3)
                                                        {
                                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "chef_store_hdr");
                                                            SCSchemaManager.Instance.LoadGuideAnimationForElement(textElement, "guide/skewed_text");
                                                            fontReduceSize = 13;
                                                        }
                                                        else if (aUtility.GetEntitySubType() == 1)
                                                        {
                                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "dairy_store_hdr");
                                                            SCSchemaManager.Instance.LoadGuideAnimationForElement(textElement, "guide/skewed_text");
                                                            // The dairy label is moved from the schema's
                                                            // original frame, not the current one. Repeated
                                                            // calls therefore do not keep shifting it down.
                                                            CRect renderRect = textElement.GetOriginalFrame();
                                                            // The 16 unit shift is added to the schema's
                                                            // original frame, e.g. an original y of 100 gives
                                                            // 116 on every call, never 132.
                                                            renderRect.origin.y += 16;
                                                            textElement.SetFrame(renderRect);
                                                            fontReduceSize = 12;
                                                        }
                                                        else if (aUtility.GetEntitySubType() == 2)
                                                        {
                                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "meat_store_hdr");
                                                            SCSchemaManager.Instance.LoadGuideAnimationForElement(textElement, "guide/skewed_text");
                                                            fontReduceSize = 22;
                                                            if (!SCUtilities.IsDeviceIPad() && labelText != null)
                                                            {
                                                                // Only meat labels shrink off iPad here, by 6. The
                                                                // other store labels keep their configured size on
                                                                // non iPad devices.
                                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - 6, true);
                                                            }
                                                        }
                                                        else if (aUtility.GetEntitySubType() == 4)
                                                        {
                                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "super_market_hdr");
                                                            // Sub type 4 loads the flipped skew guide animation.
                                                            // Sub types 1, 2 and 3 all use the plain skewed_text
                                                            // one.
                                                            SCSchemaManager.Instance.LoadGuideAnimationForElement(textElement, "guide/skewed_text_flip");
                                                            fontReduceSize = 12;
                                                        }
                                                        // On iPad every store label is reduced by
                                                        // fontReduceSize, which defaults to 10 for sub types
                                                        // without their own value.
                                                        if (SCUtilities.IsDeviceIPad() && labelText != null)
                                                        {
                                                            labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - fontReduceSize, true);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    {
                                        if (aUtility.GetEntitySubType() == 3)
                                        {
                                            // For sub type 3, every sub element is stripped of
                                            // animations and hidden. This includes the ones the
                                            // loops above just set up.
                                            List<CRenderElement> hide = inElement.GetSubElements();
                                            for (int x = 0; x < hide.Count; x++)
                                            {
                                                CRenderElement remove = hide[x];
                                                remove.RemoveAllAnimations();
                                                remove.SetIsVisible(false);
                                            }

                                            Dictionary<string, List<int>> outplaces = aUtility.GetOutputPlaces();
                                            {
                                                foreach (KeyValuePair<string, List<int>> pair in outplaces)
                                                {
                                                    if (pair.Key == "de_state")
                                                    {
                                                        List<int> placesArray = pair.Value;

                                                        for (int x = 0; x < placesArray.Count; x++)
                                                        {
                                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                            if (null != placeHolderElement)
                                                            {
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Add asset data path to only gardenground images
                                string imgName = aUtility.GetImageName(0);
                                imgName = aImagePath + "/" + imgName;
                                inElement.SetGraphics(SCUtilities.GetStringArray(imgName));
                            }
                        }
                        break;
                    // Terrain, outside traffic and parking lot parts share one path. It covers the
                    // Spine skin and loop, sub element paths, preloaded animations, output places
                    // by key, and labels for three fixed entity ids.
                    case SCGameEntityTypes.eSCGameEntityTypeTerrain:
                    case SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic:
                    case SCGameEntityTypes.eSCGameEntityTypeParkingLotPart:
                        {
                            if (aUtility.UsesDetailSchema())
                            {
                                /// bugfix#2530 randomize the animation
                                SkeletonAnimation skelAnim = null;
                                // The same two lookup paths as in the store case. skelAnim can
                                // still be null on the first path.
                                if (inElement.mParGameObject != null && inElement.mParGameObject.transform.childCount > 1)
                                {
                                    GameObject skelAnimGameObj = inElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                                    skelAnim = skelAnimGameObj.GetComponent<SkeletonAnimation>();
                                }
                                else if (inElement.mParGameObject == null && inElement.transform.childCount > 1 && inElement.transform.GetChild(0).childCount > 0 && inElement.transform.GetChild(0).GetChild(0).GetComponent<SkeletonAnimation>() != null)
                                {
                                    GameObject skelAnimGameObj = inElement.transform.GetChild(0).GetChild(0).gameObject;
                                    skelAnim = skelAnimGameObj.GetComponent<SkeletonAnimation>();
                                }
                                if (skelAnim != null)
                                {

                                    if (skelAnim.skeleton != null && skelAnim.skeleton.data != null && skelAnim.skeleton.data.FindSkin("day") != null)
                                    {
                                        skelAnim.skeleton.SetSkin("day");
                                        skelAnim.skeleton.SetSlotsToSetupPose();
                                    }

                                    // This one entity plays "idle" from its start with no random
                                    // offset, even if it is allowed to loop.
                                    if (aUtility.GetEntityID() == 10173)
                                    {
                                        // disable randomize animation on ovenstand
                                        Spine.Animation skelAnimData = skelAnim.skeletonDataAsset.GetSkeletonData(true).FindAnimation("idle");
                                        // When the skeleton data has no idle animation, track 0
                                        // keeps its current state.
                                        if (skelAnimData != null)
                                        {
                                            skelAnim.state.SetAnimation(0, "idle", true);
                                        }
                                    }
                                    else if (SCGameEntityManager.Instance.CanLoopSpineAnimationWithEntityId(aUtility.GetEntityID()))
                                    {
                                        Spine.Animation skelAnimData = skelAnim.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop");
                                        if (skelAnimData != null)
                                        {
                                            skelAnim.state.SetAnimation(0, "loop", true);
                                            // The start point is random within one loop length, as
                                            // for stores, e.g. a 2 second loop starts anywhere
                                            // from 0 to 2 seconds in.
                                            skelAnim.state.Update(UnityEngine.Random.Range(0f, skelAnimData.Duration));
                                        }
                                    }
                                }

                                // Show/hide parts of schema according to Decoration
                                uint subType = aUtility.GetEntitySubType();
                                // Color and graphics are cleared before the sub element pass.
                                inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                inElement.ClearGraphics();
                                List<CRenderElement> subElements = inElement.GetSubElements();
                                for (int i = 0; i < subElements.Count; i++)
                                {
                                    CRenderElement subEle = subElements[i];
                                    List<string> images = subEle.GetGraphics();

                                    // Every image in each list gets the prefix, not only the
                                    // first. "coin_bounce_glow.png" always comes from the store
                                    // folder.
                                    for (int x = 0; x < images.Count; x++)
                                    {
                                        if (!SCUtilities.IsAssetPath(images[x]))
                                        {
                                            if (images[x] == "coin_bounce_glow.png")
                                            {
                                                images[x] = "assets/images/store/" + images[x];
                                            }
                                            else
                                            {
                                                images[x] = aImagePath + "/" + images[x];
                                            }
                                        }
                                    }
                                    // Each list is written back even when no name in it changed.
                                    subEle.SetGraphics(images);
                                }

                                List<SCAnimationPlaceInfo> infos = aUtility.GetAnimationPlaceInfos();
                                for (int x = 0; x < infos.Count; x++)
                                {
                                    // Only preloaded animation infos are handled here. For the two
                                    // queued sub types, the placeholders are hidden now and loaded
                                    // later.
                                    if (infos[x].mIsPreloaded)
                                    {
                                        string name = infos[x].mAnimName;
                                        List<int> placesArray = infos[x].mTags;

                                        for (int y = 0; y < placesArray.Count; y++)
                                        {
                                            CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[y], false);
                                            if (null != placeHolderElement)
                                            {
                                                // Placeholders for these terrain sub types are not
                                                // loaded here. They are queued and loaded one per
                                                // frame by the delayed loader, and stay hidden until
                                                // then.
                                                if (subType == (uint)SCTerrainSubTypes.eSCTerrainTypeSaleBoard
                                                    || subType == (uint)SCTerrainSubTypes.eSCTerrainTypePlotRibbonHead)
                                                {
                                                    placeHolderElement.SetIsVisible(false);

                                                    // Use dispatchesr to create one object per frame to avoid
                                                    // it take one second to create all this objects.
                                                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                                                    // One queued entry holds the placeholder, the
                                                    // animation name and the entity under three fixed
                                                    // keys. A new dictionary is made for each
                                                    // placeholder, so entries do not share state.
                                                    parameters.Add("place", placeHolderElement);
                                                    parameters.Add("animationName", name);
                                                    parameters.Add("utilityEntity", aUtility);
                                                    // The flag tells the delayed loader that the queue
                                                    // has new entries.
                                                    mDelayedLoadElementsChanged = true;
                                                    // mDelayedLoadElements and
                                                    // mDelayedLoadElementsChanged are fields of this
                                                    // class. The flag is set before the entry is added,
                                                    // and every queued placeholder sets it.
                                                    mDelayedLoadElements.Add(parameters);
                                                }
                                                else
                                                {
                                                    if (name == "appliances/smoke_anim")
                                                    {
                                                        // This reassigns aImagePath for the rest of this
                                                        // case, so later placeholders also load from this
                                                        // folder.
                                                        aImagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);
                                                    }
                                                    else if (name == "ui/origami_01_idol_anim" || name == "ui/origami_02_idol_anim")
                                                    {
                                                        // The origami animations load from the fortune_hut
                                                        // folder. Like the smoke case, this assignment lasts
                                                        // for the rest of the case, so later placeholders
                                                        // also use this folder.
                                                        aImagePath = "assets/images/ui_graphics/fortune_hut";
                                                    }

                                                    // A placeholder that already has a container keeps
                                                    // it. The loop below then only restarts the attached
                                                    // animations.
                                                    if (placeHolderElement.m_Container == null)
                                                    {
                                                        // [Scrimp] Error message when attempting to level up store
                                                        SCSchemaManager.Instance.LoadAnimationForElement(placeHolderElement, mTilemapScene.renderScene, name, string.Empty, aImagePath, true);
                                                    }
                                                    List<CAnimation> animations = placeHolderElement.Animations();
                                                    for (int j = 0; j < animations.Count; j++)
                                                    {
                                                        CSegmentedAnimation sAnimation = (CSegmentedAnimation)animations[j];
                                                        if (null != sAnimation)
                                                        {
                                                            sAnimation.UpdateToNextFrame();
                                                            sAnimation.PlayAnimation("stop", "begin", true);
                                                            sAnimation.StartNamedAniamtion();
                                                            sAnimation.SetIsPaused(false);
                                                            if (subType == (uint)SCTerrainSubTypes.eSCTerrainTypePlotRibbonHead)
                                                            {
                                                                /// change the speed of land idol
                                                                uint originalFrameRate = sAnimation.GetFrameRate();
                                                                // random is 0 to 99, so the factor is 0.5 to 1.49.
                                                                // For example, a 30 fps animation runs somewhere
                                                                // from 15 to 44 fps. This varies the speed of each
                                                                // copy.
                                                                int random = (int)((UnityEngine.Random.value) * 100);
                                                                uint randomFrameRate = (uint)(originalFrameRate * (0.5f + random / 100f));
                                                                sAnimation.SetFrameRate(randomFrameRate);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                {
                                    Dictionary<string, List<int>> outputPlaces = aUtility.GetOutputPlaces();
                                    {
                                        // Each key listed below is hidden, except board_text on
                                        // entity 10108, which gets its label set up instead. Keys
                                        // not listed keep their visibility.
                                        foreach (KeyValuePair<string, List<int>> pair in outputPlaces)
                                        {
                                            if (pair.Key == "night_mode")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "name_text")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "open_shop_r")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "open_shop")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "board_text")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement textElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != textElement)
                                                    {
                                                        // Only this entity keeps its board text, with a
                                                        // localized texture. On all other entities the board
                                                        // text is hidden.
                                                        if (aUtility.GetEntityID() == 10108) // Catering Leaderboard
                                                        {
                                                            // The text component is read from the text element's
                                                            // own game object, as for store text. The text
                                                            // config and skew guide are then applied to this one
                                                            // entity.
                                                            CTextImageElement labelText = ((Component)textElement).gameObject.GetComponent<CTextImageElement>();
                                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "catering_terrain_hdr");
                                                            textElement.SetRotationAngle(0);
                                                            SCSchemaManager.Instance.LoadGuideAnimationForElement(textElement, "guide/skewed_text");
                                                            // Some text is not being translated
                                                            textElement.UseLocalizedTexture(true);
                                                        }
                                                        else
                                                        {
                                                            textElement.SetIsVisible(false);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "banner")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "board")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "banner_r")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "board_r")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }
                                            else if (pair.Key == "spk_anms" || pair.Key == "m_nots")
                                            {
                                                List<int> placesArray = pair.Value;

                                                for (int x = 0; x < placesArray.Count; x++)
                                                {
                                                    CRenderElement placeHolderElement = inElement.ChildWithTag((uint)placesArray[x]);
                                                    if (null != placeHolderElement)
                                                    {
                                                        placeHolderElement.SetIsVisible(false);
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }

                                //modify the burned label to curved label
                                if (skelAnim != null && aUtility.GetEntityID() == 10187)
                                {
                                    // The skeleton object is looked up again here because the
                                    // earlier lookup kept it only in a local scope.
                                    GameObject skelAnimGameObj = null;
                                    // These are the same two lookup paths used for skelAnim above.
                                    // This time only the game object is kept.
                                    if (inElement.mParGameObject != null && inElement.mParGameObject.transform.childCount > 1)
                                    {
                                        skelAnimGameObj = inElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                                    }
                                    else if (inElement.mParGameObject == null && inElement.transform.childCount > 1 && inElement.transform.GetChild(0).childCount > 0 && inElement.transform.GetChild(0).GetChild(0).GetComponent<SkeletonAnimation>() != null)
                                    {
                                        skelAnimGameObj = inElement.transform.GetChild(0).GetChild(0).gameObject;
                                    }
                                    // The label slot is looked up on the skeleton found earlier,
                                    // while the parent object comes from the new lookup just
                                    // above.
                                    Spine.Slot locationSlot = skelAnim.skeleton.FindSlot("text_location");
                                    if (locationSlot != null)
                                    {
                                        // The old label with this slot name is removed before a
                                        // new one is made. This keeps repeated calls from adding
                                        // duplicates.
                                        Transform previousCold = skelAnimGameObj.transform.Find(locationSlot.Data.Name);
                                        if (previousCold != null)
                                        {
                                            previousCold.gameObject.SetActive(false);
                                            UnityEngine.Object.Destroy(previousCold.gameObject);
                                        }

                                        Spine.RegionAttachment generalAttach = locationSlot.Attachment as Spine.RegionAttachment;
                                        if (generalAttach != null)
                                        {
                                            // The holder is named after the slot. The Find above
                                            // matches it by that name on the next call, so there
                                            // is one label per slot.
                                            GameObject spineBoneGameObj = new GameObject(locationSlot.Data.Name, new Type[] {
                                                typeof(SpriteRenderer), typeof(BoneFollower)
                                                });
                                            spineBoneGameObj.transform.SetParent(skelAnimGameObj.transform);
                                            BoneFollower spineBoneFollower = spineBoneGameObj.GetComponent<BoneFollower>();
                                            spineBoneFollower.SkeletonRenderer = skelAnim.GetComponent<SkeletonRenderer>();
                                            spineBoneFollower.bone = locationSlot.Bone;
                                            spineBoneFollower.followLocalScale = true;
                                            spineBoneFollower.followSkeletonFlip = false;

                                            // The box is built as for the store label, with a
                                            // clear tint and the element's sorting layer, so only
                                            // the text shows.
                                            CRenderElement attachRender = new GameObject().AddComponent<CRenderElement>();
                                            attachRender.transform.SetParent(spineBoneGameObj.transform, false);
                                            attachRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                            attachRender.SortingLayer = inElement.SortingLayer;

                                            CTextImageElement labelText = new GameObject().AddComponent<CTextImageElement>();
                                            labelText.renderElement.SetScaleValue(CGeometry.CPointMake(1f, -1f));
                                            attachRender.AddChild(labelText.renderElement, false);
                                            labelText.renderElement.SetIsVisible(true);
                                            uint fontReduceSize = 0;
                                            CPoint pos = CGeometry.CPointZero;
                                            // The frame origin is not zero here. The box offset is
                                            // set directly rather than through an anchor point,
                                            // and pos is not used.
                                            CRect renderRect = CGeometry.CRectMake(-340, 225, 200, 80);
                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "acdmy_hdr_txt");
                                            pos.x = 10;
                                            pos.y = 20;
                                            fontReduceSize = 18;
                                            // Off iPad the font shrinks by 8 before the frame is
                                            // set. On iPad it shrinks by 18 after the mirroring
                                            // below, e.g. a configured 40 gives 22.
                                            if (!SCUtilities.IsDeviceIPad() && labelText != null)
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - 8, true);
                                            }
                                            attachRender.SetFrame(renderRect);
                                            labelText.renderElement.SetFrame(renderRect);
                                            UnityEngine.Vector3 newScale = labelText.gameObject.transform.localScale;
                                            // Mirroring x together with the -1 y scale gives the
                                            // mirrored, curved look for this sign.
                                            newScale.x *= -1;
                                            labelText.gameObject.transform.localScale = newScale;
                                            if (SCUtilities.IsDeviceIPad() && labelText != null)
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - fontReduceSize, true);
                                            }
                                            // The local reference to the text is released once the
                                            // box holds it, as for the store label.
                                            labelText.renderElement.Release();
                                        }
                                    }
                                }

                                //set the chef academy to curved label
                                if (skelAnim != null && aUtility.GetEntityID() == 10190)
                                {
                                    // This uses the same object lookup as entity 10187, with the
                                    // same two paths.
                                    GameObject skelAnimGameObj = null;
                                    if (inElement.mParGameObject != null && inElement.mParGameObject.transform.childCount > 1)
                                    {
                                        skelAnimGameObj = inElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                                    }
                                    else if (inElement.mParGameObject == null && inElement.transform.childCount > 1 && inElement.transform.GetChild(0).childCount > 0 && inElement.transform.GetChild(0).GetChild(0).GetComponent<SkeletonAnimation>() != null)
                                    {
                                        skelAnimGameObj = inElement.transform.GetChild(0).GetChild(0).gameObject;
                                    }
                                    Spine.Slot locationSlot = skelAnim.skeleton.FindSlot("text_location");
                                    if (locationSlot != null)
                                    {
                                        Transform previousCold = skelAnimGameObj.transform.Find(locationSlot.Data.Name);
                                        if (previousCold != null)
                                        {
                                            previousCold.gameObject.SetActive(false);
                                            UnityEngine.Object.Destroy(previousCold.gameObject);
                                        }

                                        Spine.RegionAttachment generalAttach = locationSlot.Attachment as Spine.RegionAttachment;
                                        if (generalAttach != null)
                                        {
                                            GameObject spineBoneGameObj = new GameObject(locationSlot.Data.Name, new Type[] {
                                                typeof(SpriteRenderer), typeof(BoneFollower)
                                                });
                                            spineBoneGameObj.transform.SetParent(skelAnimGameObj.transform);
                                            BoneFollower spineBoneFollower = spineBoneGameObj.GetComponent<BoneFollower>();
                                            spineBoneFollower.SkeletonRenderer = skelAnim.GetComponent<SkeletonRenderer>();
                                            spineBoneFollower.bone = locationSlot.Bone;
                                            spineBoneFollower.followLocalScale = true;
                                            spineBoneFollower.followSkeletonFlip = false;

                                            CRenderElement attachRender = new GameObject().AddComponent<CRenderElement>();
                                            attachRender.transform.SetParent(spineBoneGameObj.transform, false);
                                            attachRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                            attachRender.SortingLayer = inElement.SortingLayer;

                                            CTextImageElement labelText = new GameObject().AddComponent<CTextImageElement>();
                                            labelText.renderElement.SetScaleValue(CGeometry.CPointMake(1f, -1f));
                                            attachRender.AddChild(labelText.renderElement, false);
                                            labelText.renderElement.SetIsVisible(true);
                                            uint fontReduceSize = 0;
                                            CPoint pos = CGeometry.CPointZero;
                                            // The box origin is 90, 525 and its size is 300 by
                                            // 100. The rect is set as the frame of both the box
                                            // and the text, with no anchor point.
                                            CRect renderRect = CGeometry.CRectMake(90, 525, 300, 100);
                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "wrkshp_hdr_txt");
                                            labelText.renderElement.SetRotationAngle(0);
                                            // Rotation is reset first, as for store text. The
                                            // flipped skew guide is then loaded on the text's
                                            // render element itself.
                                            SCSchemaManager.Instance.LoadGuideAnimationForElement(labelText.renderElement, "guide/skewed_text_flip");
                                            pos.x = 10;
                                            pos.y = 20;
                                            // On iPad the font shrinks by 6. On other devices it
                                            // grows by 6.
                                            fontReduceSize = 6;
                                            attachRender.SetFrame(renderRect);
                                            labelText.renderElement.SetFrame(renderRect);
                                            UnityEngine.Vector3 newScale = labelText.gameObject.transform.localScale;
                                            // x is mirrored on the local scale as for entity
                                            // 10187, together with the -1 y scale set earlier.
                                            newScale.x *= -1;
                                            labelText.gameObject.transform.localScale = newScale;
                                            if (SCUtilities.IsDeviceIPad() && labelText != null)
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - fontReduceSize, true);
                                            }
                                            else
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() + fontReduceSize, true);
                                            }
                                            labelText.renderElement.Release();
                                        }
                                    }
                                }

                                //set the academy's and workshop's board to curved label
                                if (skelAnim != null && aUtility.GetEntityID() == 10191)
                                {
                                    // This uses the same lookup again. The one skeleton object
                                    // then parents four labels: the location label and the three
                                    // board labels.
                                    GameObject skelAnimGameObj = null;
                                    if (inElement.mParGameObject != null && inElement.mParGameObject.transform.childCount > 1)
                                    {
                                        skelAnimGameObj = inElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                                    }
                                    else if (inElement.mParGameObject == null && inElement.transform.childCount > 1 && inElement.transform.GetChild(0).childCount > 0 && inElement.transform.GetChild(0).GetChild(0).GetComponent<SkeletonAnimation>() != null)
                                    {
                                        skelAnimGameObj = inElement.transform.GetChild(0).GetChild(0).gameObject;
                                    }
                                    Spine.Slot locationSlot = skelAnim.skeleton.FindSlot("text_location");
                                    if (locationSlot != null)
                                    {
                                        Transform previousCold = skelAnimGameObj.transform.Find(locationSlot.Data.Name);
                                        if (previousCold != null)
                                        {
                                            previousCold.gameObject.SetActive(false);
                                            UnityEngine.Object.Destroy(previousCold.gameObject);
                                        }

                                        Spine.RegionAttachment generalAttach = locationSlot.Attachment as Spine.RegionAttachment;
                                        if (generalAttach != null)
                                        {
                                            GameObject spineBoneGameObj = new GameObject(locationSlot.Data.Name, new Type[] {
                                                typeof(SpriteRenderer), typeof(BoneFollower)
                                                });
                                            spineBoneGameObj.transform.SetParent(skelAnimGameObj.transform);
                                            BoneFollower spineBoneFollower = spineBoneGameObj.GetComponent<BoneFollower>();
                                            spineBoneFollower.SkeletonRenderer = skelAnim.GetComponent<SkeletonRenderer>();
                                            spineBoneFollower.bone = locationSlot.Bone;
                                            spineBoneFollower.followLocalScale = true;
                                            spineBoneFollower.followSkeletonFlip = false;

                                            CRenderElement attachRender = new GameObject().AddComponent<CRenderElement>();
                                            attachRender.transform.SetParent(spineBoneGameObj.transform, false);
                                            attachRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                            attachRender.SortingLayer = inElement.SortingLayer;

                                            CTextImageElement labelText = new GameObject().AddComponent<CTextImageElement>();
                                            // The scale stays positive. Flip3DTextSprite below
                                            // does the vertical flip for this label.
                                            labelText.renderElement.SetScaleValue(CGeometry.CPointMake(1f, 1f)); // don't change because already flipped
                                            attachRender.AddChild(labelText.renderElement, false);
                                            labelText.renderElement.SetIsVisible(true);
                                            uint fontReduceSize = 0;
                                            // The location label box is 350 by 80 at y 200. Like
                                            // the board labels, it is set directly as the frame of
                                            // box and text.
                                            CRect renderRect = CGeometry.CRectMake(0, 200, 350, 80);
                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "chf_chall_bldg_txt");
                                            fontReduceSize = 6;
                                            attachRender.SetFrame(renderRect);
                                            labelText.renderElement.SetFrame(renderRect);
                                            (labelText as CTextImageElement).Flip3DTextSprite(false, true);
                                            // As for entity 10190, the font shrinks by 6 on iPad
                                            // and grows by 6 elsewhere, e.g. a configured 30 gives
                                            // 24 or 36.
                                            if (SCUtilities.IsDeviceIPad() && labelText != null)
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - fontReduceSize, true);
                                            }
                                            else
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() + fontReduceSize, true);
                                            }
                                            labelText.renderElement.Release();
                                        }
                                    }


                                    // Each board slot gets its own bone-following label. Each one
                                    // is rebuilt, like the location label, after removing the old
                                    // object with the same slot name.
                                    Spine.Slot boardText1Slot = skelAnim.skeleton.FindSlot("board_text_1");
                                    if (boardText1Slot != null)
                                    {
                                        Transform previousCold = skelAnimGameObj.transform.Find(boardText1Slot.Data.Name);
                                        if (previousCold != null)
                                        {
                                            previousCold.gameObject.SetActive(false);
                                            UnityEngine.Object.Destroy(previousCold.gameObject);
                                        }

                                        // Each board slot also needs a region attachment. Without
                                        // one, no label is built for that slot, though an old one
                                        // has been removed.
                                        Spine.RegionAttachment generalAttach = boardText1Slot.Attachment as Spine.RegionAttachment;
                                        if (generalAttach != null)
                                        {
                                            GameObject spineBoneGameObj = new GameObject(boardText1Slot.Data.Name, new Type[] {
                                                typeof(SpriteRenderer), typeof(BoneFollower)
                                                });
                                            spineBoneGameObj.transform.SetParent(skelAnimGameObj.transform);
                                            BoneFollower spineBoneFollower = spineBoneGameObj.GetComponent<BoneFollower>();
                                            spineBoneFollower.SkeletonRenderer = skelAnim.GetComponent<SkeletonRenderer>();
                                            spineBoneFollower.bone = boardText1Slot.Bone;
                                            spineBoneFollower.followLocalScale = true;
                                            spineBoneFollower.followSkeletonFlip = false;

                                            CRenderElement attachRender = new GameObject().AddComponent<CRenderElement>();
                                            attachRender.transform.SetParent(spineBoneGameObj.transform, false);
                                            attachRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                            attachRender.SortingLayer = inElement.SortingLayer;

                                            CTextImageElement labelText = new GameObject().AddComponent<CTextImageElement>();
                                            labelText.renderElement.SetScaleValue(CGeometry.CPointMake(1f, -1f));
                                            attachRender.AddChild(labelText.renderElement, false);
                                            labelText.renderElement.SetIsVisible(true);
                                            uint fontReduceSize = 0;
                                            // Board text 1 sits at y 90 and board text 2 at y 60,
                                            // both 180 by 30, so the two lines stack 30 units
                                            // apart.
                                            CRect renderRect = CGeometry.CRectMake(0, 90, 180, 30);
                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "chf_chall_brd_text_1");
                                            fontReduceSize = 6;
                                            attachRender.SetFrame(renderRect);
                                            labelText.renderElement.SetFrame(renderRect);
                                            (labelText as CTextImageElement).Flip3DTextSprite(false, true);
                                            if (SCUtilities.IsDeviceIPad() && labelText != null)
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - fontReduceSize, true);
                                            }
                                            else
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() + fontReduceSize, true);
                                            }
                                            labelText.renderElement.Release();
                                        }
                                    }


                                    // board_text_2 repeats the steps for board_text_1, with its
                                    // own slot, box and config name.
                                    Spine.Slot boardText2Slot = skelAnim.skeleton.FindSlot("board_text_2");
                                    if (boardText2Slot != null)
                                    {
                                        Transform previousCold = skelAnimGameObj.transform.Find(boardText2Slot.Data.Name);
                                        if (previousCold != null)
                                        {
                                            previousCold.gameObject.SetActive(false);
                                            UnityEngine.Object.Destroy(previousCold.gameObject);
                                        }

                                        Spine.RegionAttachment generalAttach = boardText2Slot.Attachment as Spine.RegionAttachment;
                                        if (generalAttach != null)
                                        {
                                            GameObject spineBoneGameObj = new GameObject(boardText2Slot.Data.Name, new Type[] {
                                                typeof(SpriteRenderer), typeof(BoneFollower)
                                                });
                                            spineBoneGameObj.transform.SetParent(skelAnimGameObj.transform);
                                            BoneFollower spineBoneFollower = spineBoneGameObj.GetComponent<BoneFollower>();
                                            spineBoneFollower.SkeletonRenderer = skelAnim.GetComponent<SkeletonRenderer>();
                                            spineBoneFollower.bone = boardText2Slot.Bone;
                                            spineBoneFollower.followLocalScale = true;
                                            spineBoneFollower.followSkeletonFlip = false;

                                            CRenderElement attachRender = new GameObject().AddComponent<CRenderElement>();
                                            attachRender.transform.SetParent(spineBoneGameObj.transform, false);
                                            attachRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                            attachRender.SortingLayer = inElement.SortingLayer;

                                            CTextImageElement labelText = new GameObject().AddComponent<CTextImageElement>();
                                            labelText.renderElement.SetScaleValue(CGeometry.CPointMake(1f, -1f));
                                            attachRender.AddChild(labelText.renderElement, false);
                                            labelText.renderElement.SetIsVisible(true);
                                            uint fontReduceSize = 0;
                                            CRect renderRect = CGeometry.CRectMake(0, 60, 180, 30);
                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "chf_chall_brd_text_2");
                                            fontReduceSize = 6;
                                            attachRender.SetFrame(renderRect);
                                            labelText.renderElement.SetFrame(renderRect);
                                            (labelText as CTextImageElement).Flip3DTextSprite(false, true);
                                            if (SCUtilities.IsDeviceIPad() && labelText != null)
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - fontReduceSize, true);
                                            }
                                            else
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() + fontReduceSize, true);
                                            }
                                            labelText.renderElement.Release();
                                        }
                                    }


                                    // board_image_1 also gets a text label, built in the same way
                                    // as the two board text slots.
                                    Spine.Slot boardImage1Slot = skelAnim.skeleton.FindSlot("board_image_1");
                                    if (boardImage1Slot != null)
                                    {
                                        Transform previousCold = skelAnimGameObj.transform.Find(boardImage1Slot.Data.Name);
                                        if (previousCold != null)
                                        {
                                            previousCold.gameObject.SetActive(false);
                                            UnityEngine.Object.Destroy(previousCold.gameObject);
                                        }

                                        Spine.RegionAttachment generalAttach = boardImage1Slot.Attachment as Spine.RegionAttachment;
                                        if (generalAttach != null)
                                        {
                                            GameObject spineBoneGameObj = new GameObject(boardImage1Slot.Data.Name, new Type[] {
                                                typeof(SpriteRenderer), typeof(BoneFollower)
                                                });
                                            spineBoneGameObj.transform.SetParent(skelAnimGameObj.transform);
                                            BoneFollower spineBoneFollower = spineBoneGameObj.GetComponent<BoneFollower>();
                                            spineBoneFollower.SkeletonRenderer = skelAnim.GetComponent<SkeletonRenderer>();
                                            spineBoneFollower.bone = boardImage1Slot.Bone;
                                            spineBoneFollower.followLocalScale = true;
                                            spineBoneFollower.followSkeletonFlip = false;

                                            CRenderElement attachRender = new GameObject().AddComponent<CRenderElement>();
                                            attachRender.transform.SetParent(spineBoneGameObj.transform, false);
                                            attachRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                            attachRender.SortingLayer = inElement.SortingLayer;

                                            CTextImageElement labelText = new GameObject().AddComponent<CTextImageElement>();
                                            labelText.renderElement.SetScaleValue(CGeometry.CPointMake(1f, -1f));
                                            attachRender.AddChild(labelText.renderElement, false);
                                            labelText.renderElement.SetIsVisible(true);
                                            uint fontReduceSize = 0;
                                            // The box is 130 by 30 at 10, 60, so it has the same
                                            // height and y as board text 2 but is narrower and
                                            // shifted 10 to the right.
                                            CRect renderRect = CGeometry.CRectMake(10, 60, 130, 30);
                                            // This image slot reuses the second board text's
                                            // config, in a smaller box.
                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(labelText, "chf_chall_brd_text_2");
                                            fontReduceSize = 6;
                                            attachRender.SetFrame(renderRect);
                                            labelText.renderElement.SetFrame(renderRect);
                                            (labelText as CTextImageElement).Flip3DTextSprite(false, true);
                                            if (SCUtilities.IsDeviceIPad() && labelText != null)
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() - fontReduceSize, true);
                                            }
                                            else
                                            {
                                                labelText.SetFontWithSize(labelText.GetFontName(), labelText.GetFontSize() + fontReduceSize, true);
                                            }
                                            labelText.renderElement.Release();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Add asset data path to only gardenground images
                                string imgName = aUtility.GetImageName(0);
                                // Without a detail schema these types get one root image, with no
                                // Spine, animation or label work.
                                imgName = aImagePath + "/" + imgName;
                                inElement.SetGraphics(SCUtilities.GetStringArray(imgName));
                            }
                        }
                        break;
                    // Utility items of any other entity type fall here and leave the element
                    // unchanged.
                    default:
                        break;
                }
            }
            else
            {
                // Non utility entities get only the chef image path, and only for the three chef
                // types.
                SCCharacterEntity subEle = inEntity as SCCharacterEntity;
                // inElement is checked again because the outer else branch is also taken for a
                // null element, not only for entities that are not utility items.
                if (null != inElement && null != subEle)
                {
                    SCGameEntityTypes entityTye = inEntity.GetEntityType();
                    if (entityTye == SCGameEntityTypes.eSCGameEntityTypeActor)
                    {
                        // These are the same three chef sub types as in the actor case of the
                        // switch. Other actors are left unchanged.
                        if (subEle.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeFemaleChef || subEle.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeMaleChef || subEle.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeMaleLineCook)
                        {
                            // Add asset data path to only spinner images
                            string imgName = subEle.GetImageName(0);
                            // The same chefs folder path is used as in the actor case of the
                            // switch, so a chef gets the same image whichever branch handles it.
                            imgName = SCDefaults.kSCImagePath + "/chefs/" + imgName;
                            inElement.SetGraphics(SCUtilities.GetStringArray(imgName));
                        }
                    }
                }
            }
        } // UpdateElementDetailsForEntity
    } // SCGameObjectManager
} //StarChef
