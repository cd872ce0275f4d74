/*
 * Keeps the Animator on the same GameObject running only while it is needed. It also saves and
 * restores that Animator's layer 0 state across disable and enable. Update adds up frame time, and
 * once 0.1 s has built up it enables the animator with AlwaysAnimate culling when the sibling
 * CRenderElement reports it is in the visible area, and disables it with CullCompletely otherwise.
 * With AlwaysPlay set, that same check turns the animator on once per change of the property
 * instead. While the global CAnimationManager.PlayAllAnims is off and AlwaysPlay is not set, the
 * animator is switched off every frame.
 */
using UnityEngine;

namespace Neuron
{
	public class CAnimatorHelper: MonoBehaviour
	{
		/// <summary>
		/// Seconds of accumulated Time.deltaTime between visibility checks; at 60 fps that is
		/// roughly six frames per check.
		/// </summary>
		private const float COMPLETE_UPDATE_PERIOD = 0.1f;

		private Animator m_AnimatorComponent = null;
		private CRenderElement m_BaseComponent = null;
		protected bool mAlwaysPlay;
		/// <summary>
		/// Reset only when a check runs, so time spent in the PlayAllAnims-off branch keeps adding
		/// up and the first frame after animations resume runs a check at once.
		/// </summary>
		private float mUpdateTimeDelta = 0f;
		private int m_AnimatorTag = 0;
		private AnimatorStateInfo m_AnimatorStateInfo;
		/// <summary>
		/// Becomes true on the first disable, so an OnEnable before any disable does not play a
		/// default, empty state.
		/// </summary>
		private bool m_Saved = false;
		/// <summary>
		/// Starts true so the first AlwaysPlay check configures the animator; it is cleared only by
		/// the AlwaysPlay branch of Update.
		/// </summary>
		private bool m_HasChanges = true;
		
		private void Awake()
		{
			this.m_AnimatorComponent = gameObject.GetComponent<Animator>();
			this.m_BaseComponent = gameObject.GetComponent<CRenderElement>();
			this.mAlwaysPlay = false;
			this.m_AnimatorTag = 0;
		}
		
		private void OnEnable()
		{
			if (m_Saved && this.m_AnimatorComponent != null) 
			{
				// Plays the state that was current on layer 0 when this component was last
				// disabled, found by its short name hash.
				this.m_AnimatorComponent.Play(this.m_AnimatorStateInfo.shortNameHash);
			}
		}

		private void OnDisable()
		{
			if (this.m_AnimatorComponent != null)
			{
				// Only layer 0 is captured; other layers are not restored by OnEnable.
				this.m_AnimatorStateInfo = this.m_AnimatorComponent.GetCurrentAnimatorStateInfo(0);
				this.m_Saved = true;
			}
		}
		
		public bool AlwaysPlay
		{
			get
			{
				return mAlwaysPlay;
			}
			set
			{
				mAlwaysPlay = value;
				// Makes the next check in Update reapply enabled, culling and update mode while
				// AlwaysPlay is on.
				m_HasChanges = true;
			}
		}
		
		public int Tag
		{
			get
			{
				return this.m_AnimatorTag;
			} 
			set
			{
				this.m_AnimatorTag = value;
			}
		}
		
		public uint GetFrameRate()
		{
			uint curFramePerSec = 0;
			if (this.m_AnimatorComponent != null) 
			{
				AnimatorStateInfo animStateInfo = this.m_AnimatorComponent.GetCurrentAnimatorStateInfo(0);
				// Derived as state length over normalized time and truncated by the cast; a 2 s
				// state at normalizedTime 0.75 gives 2.67, returned as 2.
				curFramePerSec = (uint)(animStateInfo.length / animStateInfo.normalizedTime);
			}
			return curFramePerSec;
		}

		public void SetFrameRate(uint inRate)
		{
			if (this.m_AnimatorComponent != null)
			{
				AnimatorStateInfo animStateInfo = this.m_AnimatorComponent.GetCurrentAnimatorStateInfo(0);
				// Skips the change when normalizedTime is zero or negative, leaving speed as it
				// was.
				if (animStateInfo.normalizedTime > 0f)
				{
					float curFramePerSec = animStateInfo.length / animStateInfo.normalizedTime;
					// The division is done in floats, e.g. 45 / 30 gives a speed of 1.5.
					this.m_AnimatorComponent.speed = inRate / curFramePerSec;
				}
			}
		}
		
		public void UpdateAnimation(float inTime)
		{
			if (this.m_AnimatorComponent != null)
			{
				// Animator.Update advances the animator by inTime seconds on demand, independent
				// of the frame loop.
				this.m_AnimatorComponent.Update(inTime);
			}
		}

		public void SetDelay(float inDelay)
		{

		}

		public void SetPaused(bool isPause)
		{
		}

		private void Update()
		{
			this.mUpdateTimeDelta += Time.deltaTime;
			if (this.m_AnimatorComponent != null)
			{
				//HACK for pause animations
				if( !CAnimationManager.PlayAllAnims && !mAlwaysPlay)
				{
					// Disabled every frame while the global switch is off; the accumulated delta
					// is not reset here.
					this.m_AnimatorComponent.enabled = false;
				}
				else if (this.mUpdateTimeDelta >= CAnimatorHelper.COMPLETE_UPDATE_PERIOD) 
				{
					this.mUpdateTimeDelta = 0f;
					if(!this.mAlwaysPlay)
					{
						// Needs a CRenderElement on the same GameObject whenever AlwaysPlay is
						// off.
						if (this.m_BaseComponent.IsInVisibleArea()) 
						{
							this.m_AnimatorComponent.enabled = true;
							this.m_AnimatorComponent.cullingMode = AnimatorCullingMode.AlwaysAnimate;
						} 
						else 
						{
							this.m_AnimatorComponent.enabled = false;
							this.m_AnimatorComponent.cullingMode = AnimatorCullingMode.CullCompletely;
						}
					} 
					else if (this.m_HasChanges) 
					{
						this.m_AnimatorComponent.enabled = true;
						this.m_AnimatorComponent.cullingMode = AnimatorCullingMode.AlwaysAnimate;
						this.m_AnimatorComponent.updateMode = AnimatorUpdateMode.Normal;
						this.m_HasChanges = false;
					}
				}
			}
		}
	}
}
