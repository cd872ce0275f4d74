/*
 * Positions, scales and reports taps for one item of a cover-flow row. A controller calls
 * drawAtIndexWithOffset with the item's offset from the centre slot. The item shifts sideways by
 * that offset, rises by the offset's size and shrinks with distance. It stores the offset, so a
 * tap on its Button reports that offset and the item itself through OnCoverFlowItemTap. Awake must
 * run before any drawing, because it caches the RectTransform and sets the default scale and lift
 * values.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;

namespace StarChef
{
	public class CoverFlowItem : MonoBehaviour
	{
		/// <summary>
		/// Receives the item's current offset (mIndex) and the item. OnDestroy clears it, so no
		/// handler outlives the item.
		/// </summary>
		public Action<float,CoverFlowItem> OnCoverFlowItemTap;
		public Image mItemImage;
		public Text mNewText;	
		private float mIndex;
		/// <summary>
		/// Divisor for the shrink-with-distance rule, 10 by default from Awake. A value of 1 or
		/// less turns scaling off in drawAtIndexWithOffset.
		/// </summary>
		private float mItemScaleValue;
		private float mYDisplacementValue;
		private RectTransform mRectTransfrom;
		private int mItemIndex;

		public RectTransform rectTransform
		{
			get
			{
				return mRectTransfrom;
			}
		}

		void Awake()
		{
			mRectTransfrom = gameObject.GetComponent<RectTransform>();
			mIndex = 0.0f;		
			mItemScaleValue = 10.0f;
			mYDisplacementValue = 6.0f;
			gameObject.GetComponent<Button>().onClick.AddListener(OnCoverItemTap);
			if(mNewText != null)
			{
				mNewText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NEW", string.Empty));
			}
		}

		void OnDestroy()
		{
			gameObject.GetComponent<Button>().onClick.RemoveListener(OnCoverItemTap);
			if(OnCoverFlowItemTap != null)
			{				
				OnCoverFlowItemTap = null;
			}
		}
		
		public void Start () {
		
		}

		public float GetIndex()
		{
			return mIndex;
		}

		public void SetIndex(float inIndex)
		{
			mIndex = inIndex;
		}

		public int GetItemIndex()
		{
			return mItemIndex;
		}

		public void SetItemIndex(int inIndex)
		{
			mItemIndex = inIndex;
		}

		public void SetItemScaleValue(float inValue)
		{
			// Zero is ignored, so this setter can never make the divisor in drawAtIndexWithOffset
			// zero.
			if(inValue != 0.0f)
			{	
				mItemScaleValue = inValue;
			}
		}

		public void SetFrame(Neuron.CRect inFrameRect)
		{
			RectTransform lRectTransForm = gameObject.GetComponent<RectTransform>();
			lRectTransForm.localPosition = new Vector3(inFrameRect.origin.x,inFrameRect.origin.y , 0);
			lRectTransForm.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, inFrameRect.size.width);
			lRectTransForm.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, inFrameRect.size.height);
		}

		public void drawAtIndexWithOffset(int inIndex,float inOffSet,Rect inParentFrame,Neuron.CSize inElementSize,float inGapBetweenElement)
		{
			Vector3 newPosVector = Vector3.one;
			// Worked example with gap 100, offset 2, lift 6 and scale value 10: x = 200, y = 12,
			// scale = 1 - 2/10 = 0.8. The centre item (offset 0) sits at x 0, y 0 at full scale. z
			// stays 1 from Vector3.one.
			newPosVector.x = (inGapBetweenElement*inOffSet);
			newPosVector.y = (mYDisplacementValue*Mathf.Abs(inOffSet));
			mRectTransfrom.localPosition = newPosVector;
			mRectTransfrom.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, inElementSize.width);
			mRectTransfrom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, inElementSize.height);
			if(mItemScaleValue>1.0f)
			{
			// At an offset equal to mItemScaleValue the scale reaches 0, and beyond that it turns
			// negative.
			float lScaleValue = 1.0f - Mathf.Abs(inOffSet)/mItemScaleValue;  
			mRectTransfrom.localScale= new Vector3(lScaleValue,lScaleValue,1.0f);
			}
			// A later tap reports this possibly fractional offset, not the integer slot.
			mIndex = inOffSet;
		}

		public void SetYDisplacementValue(float inDisplacementValue)
		{
			mYDisplacementValue = inDisplacementValue;
		}

		public void SetColor(Neuron.CRect inColor)
		{
			Color lItemColor = UIUtilities.ConvertToUnityColor(inColor);
			mItemImage.color = lItemColor;
		}

		public void OnCoverItemTap()
		{
			if(OnCoverFlowItemTap != null)
			{
				OnCoverFlowItemTap(mIndex,this);
			}
		}
	}
}
