/*
 * Keeps a set of sprites for the required Image and switches between them by index. LoadGraphics
 * can fill the set from sprite names and, when a Button is present, also set its sprite-swap
 * states. A parallel list of names, built from the sprites or given through SetImagePaths, answers
 * GetImagePathForIndex.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	[RequireComponent(typeof(Image))]
	public class MultipleGraphicsHandler : MonoBehaviour {
	
		public Sprite[] m_Images;
		public int m_ImageIndex;
		private List<string> m_ImagePaths;

		/// <summary>
		/// Set to true by SetImagePaths; until then GetImagePaths rebuilds the name list from m_Images on every call.
		/// </summary>
		private bool isImitialized = false;
		private void Awake()
		{
			if( isImitialized == false)
			{
				Initialize();
			}
		}

		/// <summary>
		/// Null sprites are skipped, so a name's index moves away from its sprite's index when
		/// nulls come before it.
		/// </summary>
		private void Initialize()
		{
			m_ImagePaths = new List<string>(3);
			if( m_Images != null && m_Images.Length > 0)
			{
				for( int i =0; i < m_Images.Length; i++)
				{
					if( m_Images[i] != null)
					{
						m_ImagePaths.Add(m_Images[i].name);
					}
				}
			}
		}

		public void SetGraphicAtIndex(int inIndex)
		{
			// Indices at or past the sprite count are ignored, and m_ImageIndex keeps its old
			// value.
			if( inIndex < m_Images.Length)
			{
				Image mImage = gameObject.GetComponent<Image>();
				if( mImage != null)
				{
					mImage.sprite = m_Images[inIndex];
				}
				m_ImageIndex = inIndex;
			}
		}

		/// <summary>
		/// Replaces the sprites with ones looked up by name from SCSpriteSheetController, without
		/// touching the name list. When a Button is present at least one path is expected: the
		/// first sprite is the highlight, the second the pressed sprite (and turns on sprite swap),
		/// and the third the disabled sprite. With only two sprites, the first also serves as
		/// disabled.
		/// </summary>
		public void LoadGraphics(List<string> inImagePaths)
		{
			m_Images = new Sprite[inImagePaths.Count];
			for(int i =0; i < inImagePaths.Count; i++)
			{
				Sprite inSprite = SCSpriteSheetController.SharedInstance().GetSprite(inImagePaths[i],true,false);
				m_Images[i] = inSprite;
			}

			// Some hack to support the button highlights etc
			if( gameObject.GetComponent<Button>() != null)
			{
				Button mButton = gameObject.GetComponent<Button>();
				SpriteState buttonState = new SpriteState();
				buttonState.highlightedSprite = m_Images[0];
				Sprite pressedSprite = null;
                if (m_Images.Length > 1)
                {
                    pressedSprite = m_Images[1];
                    mButton.transition = Selectable.Transition.SpriteSwap;
                }

				Sprite disabledSprite = null;
				if( m_Images.Length > 2)
				{
					disabledSprite = m_Images[2];
				}

				if( pressedSprite != null)
				{
					buttonState.pressedSprite = pressedSprite;
					if( disabledSprite != null)
					{
						buttonState.disabledSprite = disabledSprite;
					}
					else
					{
						buttonState.disabledSprite = m_Images[0];
					}
				}

				mButton.spriteState = buttonState;

			}
		}

		/// <summary>
		/// Stores the caller's list itself, not a copy, so later changes to that list show up here.
		/// </summary>
		public void SetImagePaths(List<string> inImagePaths)
		{
			m_ImagePaths = inImagePaths;
			isImitialized = true;
		}

		public List<string> GetImagePaths()
		{
			if( isImitialized == false)
			{
				Initialize();
			}
			return m_ImagePaths;
		}

		public string GetImagePathForIndex(int inIndex)
		{
			string inPath = null;
			if( m_ImagePaths != null && inIndex < m_ImagePaths.Count)
			{
				inPath = m_ImagePaths[inIndex];
			}
			return inPath;
		}
	}

}
