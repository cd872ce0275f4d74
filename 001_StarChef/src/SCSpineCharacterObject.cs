/*
 * Drives a Spine-animated character in one of two setups. In the split setup, separate front and
 * reverse SkeletonAnimation objects exist, and only one of them is active at a time. In the single
 * setup, one skeleton gets its reverse facing from "r_" animations and skins. Awake gathers the
 * animations and, for the single skeleton, sorts its skins into front and reverse lists for each
 * part. AssignSkins picks one skin per part from an outfit, and GenerateSkin merges their
 * attachments into a cached composite skin. PlayAnimation resolves the requested name, then
 * ChangeSkinForReverse moves the pivot, flips and swaps skins when facing or skating changes.
 */
using Spine.Unity;
using Spine;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SCSpineCharacterObject : MonoBehaviour
{
    public enum SCSpineSlots
    {
        hair,
        head,
        body,
        hip,
        hand,
        leg,
        misc
    };

    /// <summary>
    /// The single skeleton on this GameObject. It is assigned only in the single setup, so it stays
    /// null in the split setup, where mFrSpine and mReSpine are used instead.
    /// </summary>
    SkeletonAnimation mSkeletonAnim;
    List<Spine.Animation> mAnimations;
    /// <summary>
    /// Last animation played. In the single setup it holds the resolved name, for example "r_walk"
    /// for a request of "walk". In the split setup it holds the name as requested. An "r_" in it
    /// marks the current facing.
    /// </summary>
    string mCurrAnim;
    /// <summary>
    /// Cached composite skins for front and reverse facing. GenerateSkin builds them lazily, and
    /// AssignSkins discards both when any part index changes.
    /// </summary>
    Spine.Skin mFrSkin;
    Spine.Skin mReSkin;
    /// <summary>
    /// Indices into the matching _fr lists (mHeadSkins_fr and so on), chosen by AssignSkins. The
    /// reverse skin is found from the name of the front skin at the same index.
    /// </summary>
    int mHeadSkin = 0;
    int mBodySkin = 0;
    int mHairSkin = 0;
    int mFootSkin = 0;
    int mEyesSkin = 0;
    /// <summary>
    /// Facing of the single skeleton, true when the resolved animation name contains "r_". While it
    /// is set, FlipX inverts the requested flip.
    /// </summary>
    bool mIsCurrAnimReverse;
    /// <summary>
    /// When set, the single skeleton is mirrored on X each time facing switches between front and
    /// reverse.
    /// </summary>
    public bool mIsFlipBack;
    int animIndex = 0;

    public bool mSplitCharacter;
    public SkeletonAnimation mFrSpine;
    public SkeletonAnimation mReSpine;
    /// <summary>
    /// Facing of the split setup, updated by CheckForReverse. It decides which of mFrSpine and
    /// mReSpine is shown and enabled, and it starts false.
    /// </summary>
    bool mIsReverse;
    /// <summary>
    /// Moved to mPos_fr, mPos_re or mPos_pool as animations change. It must be set through
    /// SetPivotGO before the single skeleton plays an animation, because ChangeSkinForReverse
    /// writes to it.
    /// </summary>
    Transform mPivot;

    #region Seprate spine character required variable
    List<Spine.Skin> mHeadSkins_re = new List<Spine.Skin>();
    List<Spine.Skin> mBodySkins_re = new List<Spine.Skin>();
    List<Spine.Skin> mHairSkins_re = new List<Spine.Skin>();
    List<Spine.Skin> mFootSkins_re = new List<Spine.Skin>();

    List<Spine.Skin> mHeadSkins_fr = new List<Spine.Skin>();
    List<Spine.Skin> mBodySkins_fr = new List<Spine.Skin>();
    List<Spine.Skin> mHairSkins_fr = new List<Spine.Skin>();
    List<Spine.Skin> mFootSkins_fr = new List<Spine.Skin>();
    List<Spine.Skin> mEyesSkins_fr = new List<Spine.Skin>();
    Vector3 mPos_fr = Vector3.zero;
    Vector3 mPos_re = Vector3.zero;
    /// <summary>
    /// Pivot offset for animations whose names contain "p_". It takes priority over both facing
    /// offsets.
    /// </summary>
    Vector3 mPos_pool = new Vector3(0, 16);
    #endregion
    /// <summary>
    /// When true, the completion handler is not called. PlayAnimation resets it to false in the
    /// single setup, so SetLoop(true) must come after PlayAnimation to have an effect.
    /// </summary>
    bool mIsLoop;
    bool mIsSkating = false;

    /// <summary>
    /// Only one handler is held at a time: SetCompleteHandler replaces it rather than adding to it.
    /// </summary>
    System.Action mAnimCompleteHandler;

    public void SetPivotGO(Transform obj)
    {
        mPivot = obj;
        mPivot.localPosition = mPos_fr;
    }

    void Awake()
    {
        mAnimations = new List<Spine.Animation>();
        mAnimCompleteHandler = null;
        // The split setup starts with only the front skeleton active, which matches mIsReverse
        // starting false. Animations from both skeletons go into one list, so CheckAnimationExist
        // finds a name on either.
        if (mSplitCharacter)
        {
            mFrSpine.gameObject.SetActive(true);
            mReSpine.gameObject.SetActive(false);
            mAnimations.AddRange(mReSpine.Skeleton.Data.Animations.Items);
            mAnimations.AddRange(mFrSpine.Skeleton.Data.Animations.Items);
            mFrSpine.Skeleton.FlipY = true;
            mReSpine.Skeleton.FlipY = true;
        }
        else
        {
            mSkeletonAnim = GetComponent<SkeletonAnimation>();
            if (mSkeletonAnim != null)
            {
                if (mSkeletonAnim.Skeleton != null)
                {
                    mSkeletonAnim.Skeleton.FlipY = true;
                    // Skins are sorted into part lists here, before AssignSkins or GenerateSkin
                    // index into them.
                    GetSkinsInfo();
                    mAnimations.AddRange(mSkeletonAnim.Skeleton.Data.Animations.Items);
                }

                Renderer rend = GetComponent<Renderer>();
                if (null != rend)
                {
                    rend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                    rend.receiveShadows = false;
                    rend.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
                }
            }
        }
    }

    void Start()
    {
        if (mSplitCharacter)
        {
            // Subscribed in Start, after Awake has resolved the skeletons. Every animation here is
            // set to loop, and Spine raises Complete at the end of each loop, so the handler can
            // fire once per cycle.
            mFrSpine.state.Complete += AnimationCompleted;
            mReSpine.state.Complete += AnimationCompleted;
        }
        else
        {
            if (null != mSkeletonAnim && mSkeletonAnim.state != null )
            {
                mSkeletonAnim.state.Complete += AnimationCompleted;
            }
        }
    }

    void AnimationCompleted(TrackEntry trackEntry)
    {
        if (!mIsLoop)
        {
            if (mAnimCompleteHandler != null)
            {
                mAnimCompleteHandler();
            }
        }
    }

    public void SetSortingLayer(string sortingLayer)
    {
        if (mSplitCharacter)
        {
            if (mFrSpine != null)
            {
                Renderer r = mFrSpine.GetComponent<Renderer>();
                r.sortingLayerName = sortingLayer;
            }
            if (mReSpine != null)
            {
                Renderer r = mReSpine.GetComponent<Renderer>();
                r.sortingLayerName = sortingLayer;
            }
        }
        else
        {
            if (mSkeletonAnim != null)
            {
                Renderer r = mSkeletonAnim.GetComponent<Renderer>();
                r.sortingLayerName = sortingLayer;
            }
        }
    }

    /// <summary>
    /// Resolves the name in up to three tries: as given, with "r_" prefixed, then with the first
    /// "s_" removed. For example, "s_walk" is tried as "s_walk", "r_s_walk" and then "walk". If
    /// none exists, animName keeps the last candidate and animationFound stays false.
    /// </summary>
    public void PlayAnimation(string animToPlay)
    {
        string animName = animToPlay;
        bool animationFound = false;

        if (CheckAnimationExist(animName))
        {
            animationFound = true;
        }
        else
        {
            animName = "r_" + animName;
            if (CheckAnimationExist(animName))
            {
                animationFound = true;
            }
            else
            {
                int ind = animToPlay.IndexOf("s_");
                if (ind != -1)
                {
                    animName = animToPlay.Remove(ind, 2);
                    if (CheckAnimationExist(animName))
                    {
                        animationFound = true;
                    }
                }
            }
        }

        // This compares the requested name, while mCurrAnim in the single setup holds the resolved
        // one. A request that resolved to a different name therefore never matches here and
        // replays in full each time.
        if (animToPlay != mCurrAnim)
        {
            if (mSplitCharacter)
            {
                // The split setup plays the requested name directly and ignores the lookup result.
                PlaySplitCharAnim(animToPlay);
                mCurrAnim = animToPlay;
            }
            else
            {
                if (animationFound)
                {
                    // The object is kept inactive while several steps run: tracks are cleared, the
                    // pose is reset, the skin and pivot are switched, and the new track is applied
                    // with a zero-time update. It is then reactivated at normal speed.
                    mSkeletonAnim.state.ClearTracks();
                    mSkeletonAnim.gameObject.SetActive(false);
                    mSkeletonAnim.Skeleton.SetToSetupPose();
                    ChangeSkinForReverse(animName);
                    mSkeletonAnim.state.SetAnimation(0, animName, true);
                    mSkeletonAnim.state.Update(0f);
                    mSkeletonAnim.gameObject.SetActive(true);
                    mSkeletonAnim.state.TimeScale = 1;
                    mIsLoop = false;
                }
                else if (animToPlay == "pause")
                {
                    mSkeletonAnim.Skeleton.SetToSetupPose();
                }
            }
        }
        else
        {
            // When the same animation is requested again, it restarts on track 0 and any
            // StopAnimation is undone. In the split setup mSkeletonAnim is null, so nothing
            // happens.
            if (mSkeletonAnim != null && mSkeletonAnim.AnimationName != null)
            {
                string currAnim = mSkeletonAnim.AnimationName;
                mSkeletonAnim.state.SetAnimation(0, currAnim, true);
                mSkeletonAnim.state.TimeScale = 1;
            }
        }
    }
    /// <summary>
    /// StopAnimation freezes the current frame by zeroing the time scale. This method instead
    /// removes track 0 and returns to the setup pose. It dereferences mSkeletonAnim, so it needs
    /// the single setup.
    /// </summary>
    public void PauseAnimation()
    {
        mSkeletonAnim.state.ClearTrack(0);
        mSkeletonAnim.Skeleton.SetToSetupPose();
    }

    public void StartAnimation()
    {
        if(null != mSkeletonAnim && mSkeletonAnim.state != null)
        {
            mSkeletonAnim.state.TimeScale = 1;
        }
    }
    public void StopAnimation()
    {
        if(null != mSkeletonAnim && mSkeletonAnim.state != null)
        {
            mSkeletonAnim.state.TimeScale = 0;
        }
    }

    public void SetLoop(bool loop)
    {
        mIsLoop = loop;
    }

    public void SetCompleteHandler(System.Action completeHandler)
    {
        mAnimCompleteHandler = completeHandler;
    }

    bool CheckAnimationExist(string animToPlay)
    {
        // Linear search by exact name over every animation gathered in Awake.
        bool animYes = mAnimations.Exists(anim => anim.Name == animToPlay);
        return animYes;
    }

    /// <summary>
    /// Compares the previous state (the old mIsSkating and whether mCurrAnim contains "r_") with
    /// the new name. Skating means the name contains "_s_" or starts with "s_"; reverse means "r_"
    /// appears anywhere in it. A "p_" name only moves the pivot. Otherwise, a facing change or
    /// coming from skating moves the pivot, may flip X and rebuilds the skin. Example: "idle" to
    /// "r_walk" uses mPos_re and the reverse skin.
    /// </summary>
    void ChangeSkinForReverse(string animToPlay)
    {
        var isCurrentReverse = false;
        var isCurrentSkating = false;

        if (mIsSkating)
        {
            isCurrentSkating = true;
        }
        mIsSkating = animToPlay.Contains("_s_") || animToPlay.StartsWith("s_");

        if (mCurrAnim != null && mCurrAnim.Contains("r_"))
        {
            isCurrentReverse = true;
        }

        mIsCurrAnimReverse = animToPlay.Contains("r_");

        if (animToPlay.Contains("p_"))
        {
            mPivot.localPosition = mPos_pool;
        }
        else if (isCurrentReverse != mIsCurrAnimReverse || isCurrentSkating)
        {
            if (mIsCurrAnimReverse)
            {
                mPivot.localPosition = mPos_re;
            }
            else
            {
                mPivot.localPosition = mPos_fr;
            }

            if (mIsFlipBack && isCurrentReverse != mIsCurrAnimReverse)
            {
                mSkeletonAnim.Skeleton.FlipX = !mSkeletonAnim.Skeleton.FlipX;
            }

            GenerateSkin(mIsCurrAnimReverse);
        }
        else if (mIsSkating)
        {
            GenerateSkin(mIsCurrAnimReverse);
        }
        // Written last so that the comparisons above see the previous animation.
        mCurrAnim = animToPlay;
    }

    void PlaySplitCharAnim(string animToPlay)
    {
        // Active objects are swapped only when facing changes. The skeleton for the current facing
        // then plays the name from its setup pose.
        if (CheckForReverse(animToPlay))
        {
            if (mIsReverse)
            {
                mFrSpine.gameObject.SetActive(false);
                mReSpine.gameObject.SetActive(true);
            }
            else
            {
                mFrSpine.gameObject.SetActive(true);
                mReSpine.gameObject.SetActive(false);
            }
        }

        if (mIsReverse)
        {
            PlayAnimForSkeleton(mReSpine, animToPlay);
        }
        else
        {
            PlayAnimForSkeleton(mFrSpine, animToPlay);
        }
    }

    /// <summary>
    /// Unlike the single setup, this applies no zero-time update and leaves mIsLoop as it is.
    /// </summary>
    void PlayAnimForSkeleton(SkeletonAnimation inSkeletonAnim, string animToPlay)
    {
        inSkeletonAnim.state.ClearTracks();
        inSkeletonAnim.skeleton.SetToSetupPose();
        inSkeletonAnim.state.SetAnimation(0, animToPlay, true);
    }

    /// <summary>
    /// Updates mIsReverse from the "r_" test and reports whether it differs from its previous
    /// value.
    /// </summary>
    bool CheckForReverse(string animToPlay)
    {
        bool prevReverse = mIsReverse;
        mIsReverse = animToPlay.Contains("r_");

        return prevReverse != mIsReverse;
    }

    /// <summary>
    /// Unity calls these when the renderer leaves or enters the view of every camera. Disabling
    /// SkeletonAnimation stops its per-frame updates while the character is unseen.
    /// </summary>
    private void OnBecameInvisible()
    {
        if (mSplitCharacter)
        {
            mFrSpine.enabled = false;
            mReSpine.enabled = false;
        }
        else
        {
            mSkeletonAnim.enabled = false;
        }
    }


    private void OnBecameVisible()
    {
        // Only the skeleton for the current facing is re-enabled.
        if (mSplitCharacter)
        {
            if (mIsReverse)
            {
                mFrSpine.enabled = false;
                mReSpine.enabled = true;
            }
            else
            {
                mFrSpine.enabled = true;
                mReSpine.enabled = false;
            }
        }
        else
        {
            mSkeletonAnim.enabled = true;
        }
    }

    /// <summary>
    /// Sorts skins by a case-insensitive substring test, checked in the order head, body, hair,
    /// foot, eyes, so the first match wins. A case-sensitive "r_" prefix sends a skin to the
    /// reverse list; for example, "r_Head_03" goes to mHeadSkins_re. Eyes have no reverse list, and
    /// names matching no part are ignored.
    /// </summary>
    void GetSkinsInfo()
    {
        Spine.Skin[] skins = mSkeletonAnim.skeleton.Data.Skins.Items;
        for (int i = 0; i < skins.Length; i++)
        {
            if (skins[i].Name.ToLowerInvariant().Contains("head"))
            {
                if (skins[i].Name.StartsWith("r_"))
                {
                    mHeadSkins_re.Add(skins[i]);
                }
                else
                {
                    mHeadSkins_fr.Add(skins[i]);
                }
            }
            else if (skins[i].Name.ToLowerInvariant().Contains("body"))
            {
                if (skins[i].Name.StartsWith("r_"))
                {
                    mBodySkins_re.Add(skins[i]);
                }
                else
                {
                    mBodySkins_fr.Add(skins[i]);
                }
            }
            else if (skins[i].Name.ToLowerInvariant().Contains("hair"))
            {
                if (skins[i].Name.StartsWith("r_"))
                {
                    mHairSkins_re.Add(skins[i]);
                }
                else
                {
                    mHairSkins_fr.Add(skins[i]);
                }
            }
            else if (skins[i].Name.ToLowerInvariant().Contains("foot"))
            {
                if (skins[i].Name.StartsWith("r_"))
                {
                    mFootSkins_re.Add(skins[i]);
                }
                else
                {
                    mFootSkins_fr.Add(skins[i]);
                }
            }
            else if (skins[i].Name.ToLowerInvariant().Contains("eyes"))
            {
                mEyesSkins_fr.Add(skins[i]);
            }
        }
    }

    /// <summary>
    /// Does nothing in the split setup. Each part with at least one front skin gets an index from
    /// the outfit, and the eyes use the head id. Any changed index discards both cached skins. The
    /// skin for the current facing is rebuilt whenever either cache is empty, so the first call
    /// builds one even when every index is still 0.
    /// </summary>
    public void AssignSkins(StarChef.SCOutfitSetInfo inOutfitId)
    {
        if (mSplitCharacter)
        {
            return;
        }
        bool anySkinChanged = false;
        if (mHeadSkins_fr.Count > 0)
        {
            int index = GetSkinIndexFromOutfitID(inOutfitId.mOutfits.mHead, mHeadSkins_fr);
            if (mHeadSkin != index)
            {
                anySkinChanged = true;
                mHeadSkin = index;
            }
        }

        if (mBodySkins_fr.Count > 0)
        {
            int index = GetSkinIndexFromOutfitID(inOutfitId.mOutfits.mBody, mBodySkins_fr);
            if (mBodySkin != index)
            {
                anySkinChanged = true;
                mBodySkin = index;
            }
        }

        if (mHairSkins_fr.Count > 0)
        {
            int index = GetSkinIndexFromOutfitID(inOutfitId.mOutfits.mHair, mHairSkins_fr);
            if (mHairSkin != index)
            {
                anySkinChanged = true;
                mHairSkin = index;
            }
        }

        if (mFootSkins_fr.Count > 0)
        {
            int index = GetSkinIndexFromOutfitID(inOutfitId.mOutfits.mShoe, mFootSkins_fr);
            if (mFootSkin != index)
            {
                anySkinChanged = true;
                mFootSkin = index;
            }
        }

        if (mEyesSkins_fr.Count > 0)
        {
            int index = GetSkinIndexFromOutfitID(inOutfitId.mOutfits.mHead, mEyesSkins_fr);
            if (mEyesSkin != index)
            {
                anySkinChanged = true;
                mEyesSkin = index;
            }
        }

        bool isCurrentReverse = false;
        if (mCurrAnim != null && mCurrAnim.Contains("r_"))
        {
            isCurrentReverse = true;
        }

        if (anySkinChanged)
        {
            mFrSkin = null;
            mReSkin = null;
        }

        if (mFrSkin == null || mReSkin == null)
        {
            GenerateSkin(isCurrentReverse);
        }
    }

    /// <summary>
    /// Formats the outfit id with at least two digits after an underscore, so 7 gives "_07" and 123
    /// gives "_123". It takes the first skin whose name contains that text anywhere. If no skin
    /// matches, it falls back to index 0.
    /// </summary>
    int GetSkinIndexFromOutfitID(uint outfitID, List<Spine.Skin> Skins)
    {
        string outfitIDString = String.Format("_{0:00}", outfitID);
        int index = Skins.FindIndex(item => item.name.LastIndexOf(outfitIDString) != -1);
        if (index == -1)
        {
            index = 0;
        }
        return index;
    }

    /// <summary>
    /// The reverse skin must be named exactly "r_" plus the front skin's name. Otherwise null is
    /// returned, and ApplySkinForSlots skips that part.
    /// </summary>
    Spine.Skin GetReverseSkinByName(string skinName, List<Spine.Skin> Skins)
    {
        skinName = "r_" + skinName;
        Spine.Skin RSkinObj = Skins.Find(item => item.name == skinName);
        return RSkinObj;
    }

    /// <summary>
    /// Builds the composite for the requested facing only when it is not cached, then applies it.
    /// While skating, a fixed skin looked up by name is applied instead, but the composite is still
    /// built and kept. The reverse composite uses the reverse twin of each chosen front skin and
    /// has no eyes. SetSlotsToSetupPose makes the slots show the newly set skin's attachments.
    /// </summary>
    void GenerateSkin(bool isReverse = false)
    {
        if (mSkeletonAnim.Skeleton != null)
        {
            SkeletonData skeletonData = mSkeletonAnim.skeleton.data;
            Slot[] slots = mSkeletonAnim.skeleton.Slots.Items;

            if (isReverse)
            {
                if (mReSkin == null)
                {
                    mReSkin = new Spine.Skin("ReverseSkin");
                    if (mHeadSkins_re.Count > 0)
                    {
                        string skinName = mHeadSkins_fr[mHeadSkin].name;
                        ApplySkinForSlots(GetReverseSkinByName(skinName, mHeadSkins_re), slots, skeletonData, mReSkin);
                    }
                    if (mBodySkins_re.Count > 0)
                    {
                        string skinName = mBodySkins_fr[mBodySkin].name;
                        ApplySkinForSlots(GetReverseSkinByName(skinName, mBodySkins_re), slots, skeletonData, mReSkin);
                    }
                    if (mHairSkins_re.Count > 0)
                    {
                        string skinName = mHairSkins_fr[mHairSkin].name;
                        ApplySkinForSlots(GetReverseSkinByName(skinName, mHairSkins_re), slots, skeletonData, mReSkin);
                    }
                    if (mFootSkins_re.Count > 0)
                    {
                        string skinName = mFootSkins_fr[mFootSkin].name;
                        ApplySkinForSlots(GetReverseSkinByName(skinName, mFootSkins_re), slots, skeletonData, mReSkin);
                    }
                }
                if (mIsSkating)
                {
                    // set default skating skin
                    mSkeletonAnim.Skeleton.SetSkin("r_body_s");
                }
                else
                {
                    mSkeletonAnim.skeleton.SetSkin(mReSkin);
                }
            }
            else
            {
                if (mFrSkin == null)
                {
                    mFrSkin = new Spine.Skin("ForwardSkin");
                    if (mHeadSkins_fr.Count > 0)
                    {
                        ApplySkinForSlots(mHeadSkins_fr[mHeadSkin], slots, skeletonData, mFrSkin);
                    }
                    if (mBodySkins_fr.Count > 0)
                    {
                        ApplySkinForSlots(mBodySkins_fr[mBodySkin], slots, skeletonData, mFrSkin);
                    }
                    if (mHairSkins_fr.Count > 0)
                    {
                        ApplySkinForSlots(mHairSkins_fr[mHairSkin], slots, skeletonData, mFrSkin);
                    }
                    if (mFootSkins_fr.Count > 0)
                    {
                        ApplySkinForSlots(mFootSkins_fr[mFootSkin], slots, skeletonData, mFrSkin);
                    }
                    if (mEyesSkins_fr.Count > 0)
                    {
                        ApplySkinForSlots(mEyesSkins_fr[mEyesSkin], slots, skeletonData, mFrSkin);
                    }
                }
                if (mIsSkating)
                {
                    // set default skating skin
                    mSkeletonAnim.Skeleton.SetSkin("body_s");
                }
                else
                {
                    mSkeletonAnim.skeleton.SetSkin(mFrSkin);
                }
            }

            mSkeletonAnim.skeleton.SetSlotsToSetupPose();
        }
    }

    /// <summary>
    /// Copies every attachment of skinToApply into inSkin slot by slot, reading from the skin of
    /// the same name in the skeleton data. A null skin is skipped.
    /// </summary>
    void ApplySkinForSlots(Spine.Skin skinToApply, Slot[] slots, SkeletonData data, Spine.Skin inSkin)
    {
        if(skinToApply != null)
        {
            for (int i = 0; i < slots.Length; i++)
            {
                Spine.Skin skinObject = data.FindSkin(skinToApply.Name);
                List<string> attachNames = new List<string>();
                skinObject.FindNamesForSlot(i, attachNames);
                if (attachNames.Count > 0)
                {
                    for (int j = 0; j < attachNames.Count; j++)
                    {
                        Attachment attachObj = skinObject.GetAttachment(i, attachNames[j]);
                        inSkin.AddAttachment(i, attachNames[j], attachObj);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reverse facing inverts the request, so FlipX(true) during a reverse animation sets FlipX to
    /// false. In the split setup only the skeleton for the current facing is changed.
    /// </summary>
    public void FlipX(bool flip)
    {
        if (mSplitCharacter)
        {
            if (mIsReverse)
            {
                mReSpine.Skeleton.FlipX = !flip;
            }
            else
            {
                mFrSpine.Skeleton.FlipX = flip;
            }
        }
        else
        {
            if (null == mSkeletonAnim)
                return;
            if (mIsCurrAnimReverse)
            {
                mSkeletonAnim.Skeleton.FlipX = !flip;
            }
            else
            {
                mSkeletonAnim.Skeleton.FlipX = flip;
            }
        }
    }

    public void FlipXReset()
    {
        if (mSplitCharacter)
        {
            mReSpine.Skeleton.FlipX = false;
            mFrSpine.Skeleton.FlipX = false;
        }
        else
        {
            if (null != mSkeletonAnim)
                mSkeletonAnim.Skeleton.FlipX = false;
        }
    }

    /// <summary>
    /// Schedules ResetGOPostion after one frame's duration. The call is made by method name, so the
    /// string must match that method's spelling. SetSeedPosition cancels a pending reset.
    /// </summary>
    public void ResetPosition()
    {
        Invoke("ResetGOPostion", Time.deltaTime);
    }

    public void SetSeedPosition()
    {
        CancelInvoke("ResetGOPostion");
        this.gameObject.transform.localPosition = new Vector3(30f, 28f, 0f);
    }

    /// <summary>
    /// Clears track 0 of the single skeleton and moves the object back to its parent's origin.
    /// </summary>
    void ResetGOPostion()
    {
        mSkeletonAnim.state.ClearTrack(0);
        this.gameObject.transform.localPosition = Vector3.zero;
    }
}
