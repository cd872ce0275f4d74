/*
 * Shared lookup and loader for UI animation prefabs. Start registers this instance as the
 * singleton and maps the inspector prefabs by name; lookups fall back to Resources under
 * UIAnimations/. LoadAnimationForElement instantiates one animation as the single child of a
 * parent, sizes it, turns off touch on its images and optionally swaps an attribute image, or
 * replays the child already there; the booster helpers call it with fixed names. Guide animations
 * are instead built from a binary frame file that GetFrameInfoList parses into per-frame offsets
 * and a frame time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.IO;
using Neuron;

namespace StarChef
{
public class AnimationManager : MonoBehaviour {

	// Animation prefabs which will be shared
	public GameObject[] mAnimPrefabs;
	public GameObject[] mFortuneAnimPrefabs;

	/// <summary>
	/// Keyed by prefab name across both arrays; names must differ, as Dictionary.Add throws on a
	/// duplicate key.
	/// </summary>
	private Dictionary<string, GameObject> mAnimPrefabMap = null;

	private static AnimationManager _instance;

	/// <summary>
	/// Returns null until Start has run on the scene's AnimationManager.
	/// </summary>
	public static AnimationManager Instance()
	{
		return _instance;
	}

	void Start () 
	{
		_instance = this;
		mAnimPrefabMap = new Dictionary<string, GameObject>();

		for (int i = 0; i<mAnimPrefabs.Length; i++)
		{
			if (mAnimPrefabs[i] != null)
			{
				mAnimPrefabMap.Add(mAnimPrefabs[i].name, mAnimPrefabs[i]);
			}
		}

		for (int i = 0; i<mFortuneAnimPrefabs.Length; i++)
		{
			if (mFortuneAnimPrefabs[i] != null)
			{
				mAnimPrefabMap.Add(mFortuneAnimPrefabs[i].name, mFortuneAnimPrefabs[i]);
			}
		}
	}

	/// <summary>
	/// The map is checked with the name CUtilities.LastPathComponent returns for inAnimName, while
	/// the Resources fallback uses the full name, so "ui/booster_magic_anim" loads from
	/// "UIAnimations/ui/booster_magic_anim". Returns null if neither source has it.
	/// </summary>
	public GameObject GetAnimationObjectWithName(string inAnimName)
	{
		GameObject objAnim = null;

		string animName = CUtilities.LastPathComponent(inAnimName);

		if (mAnimPrefabMap.ContainsKey(animName))
		{
			objAnim = GameObject.Instantiate(mAnimPrefabMap[animName]) as GameObject;
		}
		else
		{
			string animPath = "UIAnimations/";

			string pickedUpAnimFullPath = string.Format("{0}{1}", animPath, inAnimName);

			var objUIAnim = Resources.Load<GameObject>(pickedUpAnimFullPath);
			if (objUIAnim != null)
			{
				objAnim = GameObject.Instantiate(objUIAnim);
			}
			else
			{
				DebugLog.Log("Could not load anim prefab : " + inAnimName);
			}
		}

		return objAnim;
	}

	/// <summary>
	/// Relies on the animation being the parent's first child, which is where
	/// LoadAnimationForElement puts it.
	/// </summary>
	public AnimationElement GetAnimationElementForParent(GameObject inObj)
	{
		AnimationElement animElement = null;
		if (inObj != null && inObj.transform.childCount > 0)
		{
			animElement = inObj.transform.GetChild(0).GetComponent<AnimationElement>();
		}
		return animElement;
	}

	/// <summary>
	/// A parent holds at most one animation: an empty parent gets a new instance, while one with
	/// children reuses its first child, reactivating it and replaying it from the start with the
	/// requested play mode.
	/// </summary>
	public AnimationElement LoadAnimationForElement(GameObject inParent, string inAnimName,
		string imagePath = null, string inAssetPath = null, bool isLoopingAnim = false, int inLoadParam = 1, 
        AnimationDidEndSelector onAnimDidEndCallBack = null)
	{
		AnimationElement animElement = null;

		//	Load the animation if parent does not already has animation as child
		if (inParent.transform.childCount == 0)
		{
			GameObject objAnim = GetAnimationObjectWithName(inAnimName);

            if (objAnim != null)
            {
                animElement = objAnim.GetComponent<AnimationElement>();
                if (animElement == null)
                {
                    // Prefabs without the component get one added so the rest of the setup can
                    // rely on it.
                    animElement = objAnim.AddComponent<AnimationElement>();
                }

                // Initilize must come before SetPlayMode, which edits the clip that Initilize
                // picks up.
                animElement.Initilize(isLoopingAnim);

                animElement.OnAnimationDidEndSelector = onAnimDidEndCallBack;

                animElement.SetPlayMode(isLoopingAnim ? ePlayMode.Loop : ePlayMode.Once);

                // Local position and scale are reset after parenting so the animation sits at the
                // parent's origin at unit scale.
                objAnim.transform.SetParent(inParent.transform);
                objAnim.transform.localPosition = Vector3.zero;
				objAnim.transform.localScale = Vector3.one;

                //	We want animation to scale to fill local size
                if ((inLoadParam & 1) == 1)
                {
                    // Bit 1 of inLoadParam stretches the animation to the parent's rect: a 200x100
                    // parent and a 100x100 animation give a scale of (2, 1, 1).
                    RectTransform parentRect = inParent.GetComponent<RectTransform>();
                    RectTransform animRefElementRect = objAnim.GetComponent<RectTransform>();
                    Vector3 scaleBy = new Vector3(parentRect.rect.width / animRefElementRect.rect.width,
                        parentRect.rect.height / animRefElementRect.rect.height, 1.0f);

                    objAnim.transform.localScale = scaleBy;
                }

                //	Turn touch bleed after an animation is loaded for all the parts of the animation
                for (var toggleTouchIndex = 0; toggleTouchIndex < animElement.gameObject.transform.childCount; toggleTouchIndex++)
				{
					// Each direct child's first child Image stops being a raycast target so the
					// animation does not swallow touches meant for the UI beneath.
					GameObject animPart = animElement.gameObject.transform.GetChild(toggleTouchIndex).gameObject;
					if (animPart.transform.childCount > 0)
					{
					    GameObject animChildObj = animPart.transform.GetChild(0).gameObject;
					    Image animChildImage = animChildObj.GetComponent<Image>();
					    if (animChildImage != null)
					    {
					        animChildImage.raycastTarget = false;
					    }
					}
				}
            }
		}
		else
		{
			// Reuse assumes the existing first child carries an AnimationElement.
			animElement = inParent.transform.GetChild(0).GetComponent<AnimationElement>();
			animElement.gameObject.SetActive(true);

			animElement.SetPlayMode(isLoopingAnim ? ePlayMode.Loop : ePlayMode.Once);
            animElement.Play();
		}

		//	Apply the image on the animation
		if (!string.IsNullOrEmpty(imagePath))
		{	
			// Only direct children whose names end in "attribute" get the image, loaded through
			// UIUtilities.FillImage with the "gen_texture/" prefix; a null or empty imagePath
			// skips this step.
			for (var index = 0; index < animElement.gameObject.transform.childCount; index++)
			{
				GameObject animPart = animElement.gameObject.transform.GetChild(index).gameObject;
				if (animPart.name.EndsWith("attribute"))
				{
					if (animPart.transform.childCount > 0)
					{
						GameObject animChildObj = animPart.transform.GetChild(0).gameObject;
						Image animChildImage = animChildObj.GetComponent<Image>();
						if (animChildImage != null)
						{
							UIUtilities.FillImage(animChildImage, imagePath, null, "gen_texture/", true);
							animChildImage.raycastTarget = false;
						}
					}
				}
			}
		}
		
		return animElement;
	}

	public AnimationElement LoadBoosterMagicAnimation(GameObject inParent)
	{
		// Loops, fills the parent, and passes an empty image path, so no image is swapped in.
		AnimationElement element = LoadAnimationForElement(inParent, 
			"ui/booster_magic_anim",
			string.Empty,
			"assets/images/ui_graphics/in_app_scene",
			true,
			1,
			null);

		return element;
	}

	public AnimationElement LoadBoosterAnimation(GameObject inParent, string inIconPath)
	{
        AnimationElement element = LoadAnimationForElement(inParent, 
            "ui/booster_active_anim",
            string.Empty,
            "assets/images/ui_graphics/in_app_scene",
            true,
            1,
            null);

		// The icon goes only into the first "cook_half_time" part that has an Image; the break
		// ends the search there.
		if (!string.IsNullOrEmpty(inIconPath))
		{	
			for (var index = 0; index < element.gameObject.transform.childCount; index++)
			{
				GameObject animPart = element.gameObject.transform.GetChild(index).gameObject;
				if (animPart.name.EndsWith("cook_half_time"))
				{
					if (animPart.transform.childCount > 0)
					{
						GameObject animChildObj = animPart.transform.GetChild(0).gameObject;
						Image animChildImage = animChildObj.GetComponent<Image>();
						if (animChildImage != null)
						{
							UIUtilities.FillImage(animChildImage, inIconPath, null, "gen_texture/", true);
							break;
						}
					}
				}
			}
		}
		
		return element;
	}

	public GuideAnimationElement LoadGuideAnimationForElement(GameObject inElement, string inSchemaName, bool shouldLoop = false, AnimationDidEndSelector inSelector = null)
	{
		GuideAnimationElement guideAnimElement = null;
            if (inElement != null)
            {
                // Any previous guide component is reset and destroyed before a fresh one is added,
                // so each call starts from a new component.
                guideAnimElement = inElement.GetComponent<GuideAnimationElement>();
                if (guideAnimElement != null)
                {
                    guideAnimElement.ResetAnimation();
                    GameObject.Destroy(guideAnimElement);
                }

                guideAnimElement = inElement.AddComponent<GuideAnimationElement>();
                
                //  FrameInfoList
                var txtData = SCSchemaManager.Instance.GetDataForSegmentedAnimation(inSchemaName, SCDefaults.kSCAnimationPath);
                // Without data the new component is returned unplayed and without frames.
                if (txtData != null)
                {
                    // A 24 fps default, replaced through the ref parameter by the frame rate read
                    // at the end of the data.
                    float frameSliceTime = 1.0f / 24.0f;
                    guideAnimElement.Init();
                    guideAnimElement.animationFrames = GetFrameInfoList(txtData, ref frameSliceTime);

                    // The end callback is only set for non-looping playback.
                    guideAnimElement.SetLoop(shouldLoop);
                    if (!shouldLoop)
                        guideAnimElement.SetAnimationDidEndSelector(inSelector);
                    
                    guideAnimElement.frameSliceTime = frameSliceTime;
                    guideAnimElement.Play();
                }
            }
		return guideAnimElement;
	}
	//  frame info for guide animation
	public List<GuideAnimationInfo> GetFrameInfoList(byte[] inJsonNode, ref float frameSliceTime, bool inIsOutOfBoxAnim = false, bool inIsTutorialAnim = false)
    {
        // Parses a little-endian stream in fixed order: an int32, a tag table of int32 and string
        // pairs, three int32 values, a base frame record, numFrameInfo - 1 flagged frames, a
        // second tag table of uint32 and string pairs, and a uint32 frame rate. Values read but
        // not kept must still be consumed so that later fields line up.
        List<GuideAnimationInfo> framesInfoList = new List<GuideAnimationInfo>();

        using (MemoryStream s = new MemoryStream(inJsonNode))
        {
            using (BinaryReader r = new BinaryReader(s))
            {
                uint cookFooterHeight = (uint)r.ReadInt32();

                List<object> eTagsList = new List<object>();
                //  Number of tag entries
                var numTagEntries = r.ReadInt32();
                for (int index = 0; index < numTagEntries; index++)
                {
                    int tagValue = r.ReadInt32();
                    string tagAndroidText = r.ReadString();
                }

                int numRefTableEntries = r.ReadInt32();
                int refTablePrev = 0;
                int numFrameInfo = r.ReadInt32();
                int totalRefTablePrev = r.ReadInt32();
                // The first record only serves as the starting position and is not added, so
                // numFrameInfo 3 yields two list entries.
                GuideAnimationInfo temp_GuideAnimInfo = GetNextFrameInfoFromReader(r);
                
                for (int index = 1; index < numFrameInfo; ++index)
                {
                    // A positive flag means a full record follows; otherwise the frame is stored
                    // as an empty placeholder and no record is read.
                    int refTable = r.ReadInt32();

                    GuideAnimationInfo guideAnimInfo = null;

                    if (refTable > 0)
                    {
                        guideAnimInfo = GetNextFrameInfoFromReader(r);

                        // Positions become offsets from the previous full frame: after a base at
                        // (10, 5), frames at (12, 5) and (15, 8) are stored as (2, 0) and (3, 3).
                        float x_offset = guideAnimInfo.mPosition.x - temp_GuideAnimInfo.mPosition.x;
                        float y_offset = guideAnimInfo.mPosition.y - temp_GuideAnimInfo.mPosition.y;
                        temp_GuideAnimInfo.mPosition.x = guideAnimInfo.mPosition.x;
                        temp_GuideAnimInfo.mPosition.y = guideAnimInfo.mPosition.y;
                        guideAnimInfo.mPosition = new Vector3(x_offset, y_offset, 0f);
                    }
                    else
                    {
                        guideAnimInfo = new GuideAnimationInfo();
                        guideAnimInfo.mIsEmptyFrame = true;
                    }

                    framesInfoList.Add(guideAnimInfo);
                }
                
                numTagEntries = r.ReadInt32();
                for (int index = 0; index < numTagEntries; index++)
                {
                    uint tagValue = r.ReadUInt32();
                    string tagAndroidText = r.ReadString();
                }

                uint frame_rate = r.ReadUInt32(); //	Frame rate
                // A rate of 30 gives a frame time of about 0.033 seconds, returned through the ref
                // parameter.
                frameSliceTime = 1.0f / (float)frame_rate;
            }
        }


        return framesInfoList;
    }

    /// <summary>
    /// Field order must match the file: element tag, visibility and z order as int32, then nine
    /// floats (scale x and y, two skews, alpha, position x and y, pivot x and y) and a
    /// length-prefixed string; the pivot and string are read only to advance the stream. Scale gets
    /// z 1 and position z 0.
    /// </summary>
    public GuideAnimationInfo GetNextFrameInfoFromReader(BinaryReader inReader)
    {
        GuideAnimationInfo guideAnimInfo = new GuideAnimationInfo();

        guideAnimInfo.mElementTag = (uint) inReader.ReadInt32();
        guideAnimInfo.mIsVisible = inReader.ReadInt32();
        guideAnimInfo.mZOrder = inReader.ReadInt32();

        float scaleX = inReader.ReadSingle();
        float scaleY = inReader.ReadSingle();
        guideAnimInfo.mScale = new Vector3(scaleX, scaleY, 1.0f);

        guideAnimInfo.mSkew0 = inReader.ReadSingle();
        guideAnimInfo.mSkew1 = inReader.ReadSingle();
        guideAnimInfo.mAlpha = inReader.ReadSingle();

        float posX = inReader.ReadSingle();
        float posY = inReader.ReadSingle();

        float pivotX = inReader.ReadSingle();
        float pivotY = inReader.ReadSingle();

        guideAnimInfo.mPosition = new Vector3(posX, posY, 0);

        string thmb_event = inReader.ReadString();

        return guideAnimInfo;
    }
}

}
