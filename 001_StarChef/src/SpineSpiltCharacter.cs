/*
 * Drives a character drawn by two Spine skeletons, one facing front and one facing away, and gives
 * it a randomly assembled outfit. Start builds the outfit first. It then merges both skeletons'
 * animation lists and cycles through them on a timer. Each animation's name decides which skeleton
 * is shown and plays it. isReverse is the shared state: PlayAnim sets it, and the visibility
 * callbacks read it so that only the matching skeleton is re-enabled.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

public class SpineSpiltCharacter : MonoBehaviour
{
    private string mCurrAnim;
    int animIndex;
    public SkeletonAnimation mFrSpine;
    public SkeletonAnimation mReSpine;
    /// <summary>
    /// True while the current animation is a back-facing one; only CheckForReverse sets it.
    /// </summary>
    bool isReverse;
    /// <summary>
    /// Holds the reverse skeleton's animations first, then the front one's; animIndex walks this
    /// combined list.
    /// </summary>
    List<Spine.Animation> mAnimations;

    // Use this for initialization
    void Start()
    {
        // Skins are set up before any animation plays, so the first pose already shows the chosen
        // outfit.
        GenerateSkin();
        mFrSpine.gameObject.SetActive(true);
        mReSpine.gameObject.SetActive(false);
        mAnimations = new List<Spine.Animation>();
        mAnimations.AddRange(mReSpine.Skeleton.Data.Animations.Items);
        mAnimations.AddRange(mFrSpine.Skeleton.Data.Animations.Items);
        mFrSpine.Skeleton.FlipY = true;
        mReSpine.Skeleton.FlipY = true;
        animIndex = 0;
        PlayAnim();
        // ChangeAnim first runs after 2 seconds, then every 3 seconds. It is called by name, so
        // renaming the method stops the cycle.
        InvokeRepeating("ChangeAnim", 2f, 3f);

    }

    void ChangeAnim()
    {
        animIndex++;
        // Wraps to 0 past the end: with 5 animations, index 4 steps to 0. An empty list would make
        // the int modulo throw.
        animIndex = animIndex % mAnimations.Count;
        PlayAnim();
    }
    void PlayAnim()
    {
        // The objects are swapped only when the facing changed, so consecutive animations in the
        // same direction leave activation as it is.
        if (CheckForReverse())
        {
            if(isReverse)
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
        if (isReverse)
        {
            PlayAnimForSkeleton(mReSpine);
        }
        else
        {
            PlayAnimForSkeleton(mFrSpine);
        }
    }
    void PlayAnimForSkeleton(SkeletonAnimation inSkeletonAnim)
    {
        // Clearing the tracks and returning to the setup pose stops bones and slots moved by the
        // previous animation from carrying over into the new one.
        inSkeletonAnim.state.ClearTracks();
        inSkeletonAnim.Skeleton.SetToSetupPose();
        // Loops on track 0 until the next ChangeAnim replaces it.
        inSkeletonAnim.state.SetAnimation(0, mAnimations[animIndex], true);
    }
    bool CheckForReverse()
    {
        var oldValue = isReverse;
        // A name containing re_, ba_ or _r counts as back-facing. For example, re_walk selects the
        // reverse skeleton and walk selects the front one.
        if (mAnimations[animIndex]!=null && (mAnimations[animIndex].Name.Contains("re_") || mAnimations[animIndex].Name.Contains("ba_") || mAnimations[animIndex].Name.Contains("_r")))
        {
            isReverse = true;
        }
        else
        {
            isReverse = false;
        }
        // Returns whether the facing flipped, not the facing itself.
        return (oldValue != isReverse);
    }
    void OnBecameInvisible()
    {
        // Both skeletons stop updating while off screen.
        mFrSpine.enabled = false;
        mReSpine.enabled = false;
    }

    void OnBecameVisible()
    {
        // Only the skeleton that matches the current facing resumes, so the hidden one stays idle.
        if (isReverse)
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
    void GenerateSkin()
    {
        var frSkins = mFrSpine.skeleton.Data.Skins.Items;
        List<Skin> headSkins = new List<Skin>();
        List<Skin> bodySkins = new List<Skin>();
        List<Skin> footSkins = new List<Skin>();
        // Starts at 1, so the skin at index 0 is never picked. Names are matched
        // case-insensitively, and a name containing head is taken as a head skin before the
        // dress/body test runs.
        for (int i = 1; i < frSkins.Length;i++)
        {
            if(frSkins[i].Name.ToLowerInvariant().Contains("head"))
            {
                headSkins.Add(frSkins[i]);
            }
            else if(frSkins[i].Name.ToLowerInvariant().Contains("dress") || frSkins[i].Name.ToLowerInvariant().Contains("body"))
            {
                bodySkins.Add(frSkins[i]);
            }
            else if(frSkins[i].Name.ToLowerInvariant().Contains("foot"))
            {
                footSkins.Add(frSkins[i]);
            }
        }
        Skin frCombinedSkin = new Skin("Fr_Skin");
        Skin reCombinedSkin = new Skin("re_Skin");
        List<Skin> reSkins = new List<Skin>();
        reSkins.AddRange(mReSpine.skeleton.Data.Skins.Items);
        // The front skeleton's skin lists decide the pick. ApplySkinForSlots then looks up the
        // same skin name in each skeleton's own data.
        if (headSkins.Count > 0)
        {
            var randomHead = headSkins[Random.Range(0, headSkins.Count)];
            ApplySkinForSlots(randomHead, mFrSpine,frCombinedSkin);
            ApplySkinForSlots(randomHead, mReSpine,reCombinedSkin);
        }
        if(bodySkins.Count>0)
        {
            var randomBody = bodySkins[Random.Range(0,bodySkins.Count)];
            ApplySkinForSlots(randomBody, mFrSpine,frCombinedSkin);
            ApplySkinForSlots(randomBody, mReSpine,reCombinedSkin);
        }
        // Slots go back to the setup pose after SetSkin so the new attachments show at once.
        mFrSpine.skeleton.SetSkin(frCombinedSkin);
        mFrSpine.skeleton.SetSlotsToSetupPose();
        mReSpine.skeleton.SetSkin(reCombinedSkin);
        mReSpine.skeleton.SetSlotsToSetupPose();

    }
    Skin GetReverseSkinByName(string skinName, List<Skin> Skins)
    {
        // Replaces the part before the first underscore with re_, so fr_head1 becomes re_head1. A
        // name with no underscore gets re_ put in front of the whole name.
        skinName = "re_" + skinName.Substring((skinName.IndexOf("_")+1));
        var reSkin= Skins.Find(item => item.name == skinName);
        return reSkin;
    }
    void ApplySkinForSlots(Skin skinToApply, SkeletonAnimation inSkeletonAnim, Skin inSkin)
    {
        SkeletonData skeletonData = inSkeletonAnim.skeleton.data;
        Slot[] slots= inSkeletonAnim.skeleton.Slots.Items;
        // For every slot that has a setup attachment, copies the attachment of that name from the
        // named skin into inSkin at the same slot index. Slots with no setup attachment, or with
        // no match in the skin, are left as they are.
        for (int slotIndex = 0; slotIndex < slots.Length; slotIndex++)
        {
            var skinForSkin = skeletonData.FindSkin(skinToApply.Name);
            if (slots[slotIndex].Data.AttachmentName != null)
            {
                Attachment attachment = skinForSkin.GetAttachment(slotIndex, slots[slotIndex].Data.AttachmentName);
                if (attachment != null)
                {
                    inSkin.AddAttachment(slotIndex, slots[slotIndex].Data.AttachmentName, attachment);
                }
            }
        }
    }

}
