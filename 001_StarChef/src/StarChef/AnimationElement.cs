/*
 * Wraps the Animator on its game object to replay its captured state from the start, pause and
 * resume it, and report events to callbacks. Initialization runs once, lazily from Play;
 * SetPlayMode then either adds an end event to the first clip, so AnimationDidEnd fires and
 * disables the Animator, or clears that clip's events for looping.
 */
using UnityEngine;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public class AnimationElement : MonoBehaviour 
	{
        public ePlayMode mPlayMode = ePlayMode.Once;
		public AnimationDidEndSelector mAnimDidEndSelector;
		public AnimationCustomEventSelector mAnimCustomEventSelector;

		private Animator mAnimator = null;
		private Animation mAnimation = null;
		private AnimatorStateInfo mAnimatorStateInfo = new AnimatorStateInfo();
		private AnimationClip mAnimClip = null;
		private float mAnimSpeed;
		private RuntimeAnimatorController mBaseController;

        public Animator animator {
            get { return mAnimator; }
        }
        public RuntimeAnimatorController baseController {
            get { return mBaseController;}
        }

		void OnEnable()
		{
		}

		void OnDisable()
		{
		}

		/// <summary>
		/// Unity calls AnimationDidEnd through this event when playback reaches the clip's length;
		/// the event is added only to a clip without events, so an existing one is never doubled.
		/// </summary>
		void AddAnimDidEndEvent()
		{
			if(mAnimClip.events.Length == 0)
			{
				AnimationEvent animEvent = new AnimationEvent();
				animEvent.functionName = "AnimationDidEnd";
				animEvent.time = mAnimClip.length;
				mAnimClip.AddEvent(animEvent);
			}
		}

		public AnimationDidEndSelector OnAnimationDidEndSelector
		{
			get { return mAnimDidEndSelector; }
            set { mAnimDidEndSelector = value; }
		}

		public void ClearAnimEvents()
		{
			if(mAnimClip != null && mAnimClip.events.Length > 0)
			{
				AnimationEvent[] animEventList1 = mAnimClip.events;
				List<AnimationEvent> animEmptyEventList = new List<AnimationEvent>();
				mAnimClip.events = animEmptyEventList.ToArray();
			}
		}
		
		/// <summary>
		/// Only the first call does anything, because mAnimator is set then; it captures layer 0's
		/// current state, the first clip if the controller has one, and the speed that
		/// ResumeAnimations restores.
		/// </summary>
		public void Initilize(bool isLoopingAnim)
		{
			if(mAnimator == null)
			{
				mAnimator = gameObject.GetComponent<Animator>();
				mAnimatorStateInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
				mBaseController = mAnimator.runtimeAnimatorController;

				if (mBaseController.animationClips.Length > 0)
				{
					mAnimClip = mAnimator.runtimeAnimatorController.animationClips[0];
				}
				mAnimSpeed = mAnimator.speed;

				ClearAnimEvents();

				//	Play mode
				mPlayMode = ePlayMode.Once;
			}
		}

        public void Stop()
		{
			mAnimator.StopPlayback();
			if(mAnimator.enabled == true)
			{
				mAnimator.enabled = false;
			}
		}

		public void Play()
		{
			Initilize(mPlayMode == ePlayMode.Loop ? true : false);

			if(mAnimator.enabled == false)
			{
				mAnimator.enabled = true;
			}

			//	Force reset the play back
			mAnimator.Play(mAnimatorStateInfo.fullPathHash, 0, 0f);
		}

		/// <summary>
		/// Needs mAnimClip, so the controller must have had at least one clip when Initilize ran.
		/// </summary>
		public void SetPlayMode(ePlayMode inPlayMode = ePlayMode.Once)
		{
			mPlayMode = inPlayMode;
			if(mPlayMode == ePlayMode.Once)
			{
				if(mAnimClip.events.Length == 0)
				{
					AddAnimDidEndEvent();
				}
			}
			else if(mPlayMode == ePlayMode.Loop)
			{
				if(mAnimClip.events.Length > 0)
				{
					ClearAnimEvents();
				}
			}
		}

		public void PauseAnimations()
		{
			mAnimator.speed = 0.0f;
		}
		
		public void ResumeAnimations()
		{
			mAnimator.speed = mAnimSpeed;
		}

		//	How to get notified when animation has ended
		public void AnimationDidEnd()
		{
			// Disabling the Animator stops further playback before the callback runs; Play
			// re-enables it and restarts from the beginning.
			mAnimator.enabled = false;
			if(mAnimDidEndSelector != null)
			{
				mAnimDidEndSelector(this);
			}
		}

		public void AnimationCustomEvent()
		{
			Debug.Log("AnimationCustomEvent");
			// Playback stays paused at the custom event until ResumeAnimations restores the
			// captured speed.
			PauseAnimations();
			if(mAnimCustomEventSelector != null)
			{
				mAnimCustomEventSelector(this);
			}
		}
	}
}
