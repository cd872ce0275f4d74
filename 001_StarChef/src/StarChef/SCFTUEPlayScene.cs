/*
 * Plays the first-time-user intro animation on top of a given scene and reports its start and end
 * through two selectors the caller supplies. StartFTUEAnmiation builds a full-screen container on
 * the "Loading" sorting layer and loads an animation object chosen by device from
 * SCUnityAnimationController. It swaps that object's text sprites and localized images, then hooks
 * MoviePlayDidEnd as the animation's end selector. MoviePlayDidEnd is the common exit: it sets the
 * flags, fires the end selector and releases the container, whether it is reached from the
 * animation, from a low-end device or from a missing animation. One lazily created instance holds
 * the three status flags and the container between these calls.
 */
namespace StarChef
{
	using Neuron;
	using System.Collections.Generic;
	using UnityEngine;

	public class SCFTUEPlayScene
	{
		public static string kSCAnimationPath = "assets/animations";

		CRenderScene mPlayElement;
		CSelectorWithParam mAnimStart;
		CSelectorWithParam mAnimEnd;

		bool mIsPlayStarted;
		bool mIsPlayEnded;
		bool mIsFinishedFTUE;

		internal CRenderElement renderElement;
		internal CRenderScene renderScene;
		internal CRenderMultipleScene renderMultipleScene;

		static SCFTUEPlayScene _instance;

		/// <summary>
		/// mIsFinishedFTUE starts true, so IsFinishedFTUE reports true until StartFTUEAnmiation has
		/// finished building a play and sets it false.
		/// </summary>
		SCFTUEPlayScene()
		{
			mIsPlayStarted = false;
			mIsPlayEnded = false;
			mIsFinishedFTUE = true;
			mPlayElement = null;
		}

		public static SCFTUEPlayScene Instance()
		{
			if ( _instance == null )
			{
				_instance = new SCFTUEPlayScene();
			}

			return _instance;
		}

		public bool IsPlayStarted() 
		{
			return mIsPlayStarted;
		}
		public bool IsPlayEnded() 
		{
			return mIsPlayEnded;
		}
		public bool IsFinishedFTUE() 
		{
			return mIsFinishedFTUE;
		}

		/// <summary>
		/// The selectors are stored before any early exit, so the end selector still fires on the
		/// low-end and missing-animation paths. If a container already exists because a play is
		/// running, the call only replaces the selectors and sends the completion event with 1
		/// again.
		/// </summary>
		public void StartFTUEAnmiation( CRenderScene inScene, CSelectorWithParam inStartSelector, CSelectorWithParam inEndSelector )
		{
			mAnimStart = inStartSelector;
			mAnimEnd = inEndSelector;

			SCEventManager.Instance.SendFTUECompletionEvent(1);

			if ( SCUtilities.IsLowEndDevice())
			{
				// On low-end devices no container is created, so MoviePlayDidEnd only sets the
				// flags, sends event 2 and calls the end selector.
				MoviePlayDidEnd( null );
			}
			else if ( mPlayElement == null )
			{
				// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on during
				// playback; MoviePlayDidEnd later sets -2, SleepTimeout.SystemSetting.
				Screen.sleepTimeout = -1;
				mPlayElement = new GameObject().AddComponent<CRenderScene>();
				mPlayElement.renderElement.UpdateSortingLayer("Loading", true);

				// The container is parented to the parent of the input scene's object, or of that
				// scene's pivot object when mParGONeeded is set, so it becomes a sibling of that
				// object rather than its child.
				GameObject inParGo = inScene.renderElement.gameObject;
				if ( inScene.renderElement.mParGONeeded )
				{
					inParGo = inScene.renderElement.GetPivotGameObject();
				}

				if ( mPlayElement.renderElement.mParGONeeded )
				{
					mPlayElement.renderElement.GetPivotGameObject().transform.SetParent( inParGo.transform.parent );
				}
				else
				{
					mPlayElement.gameObject.transform.SetParent( inParGo.transform.parent );
				}

				// The device checks run in order, so an iPhone4 match wins over wide-screen and
				// wide-screen wins over iPad; any other device keeps the ui_iphone5 animation.
				string animationName = "ui_iphone5/ftue_anim";
				if ( SCUtilities.IsDeviceIPhone4())
				{
					animationName = "ui_iphone/ftue_anim";
				}
				else if ( SCUtilities.IsWideScreenDisplay() )
				{
					animationName = "ui_iphoneX/ftue_anim";
				}
				else if( SCUtilities.IsDeviceIPad())
				{
					animationName = "ui/ftue_anim";
				}

				mPlayElement.renderElement.SetTag( (int)SC_RENDERER_TAG_TYPE.SC_RENDERER_TAG_LOADING_SCREEN );
				mPlayElement.renderElement.SetActive( true );
				mPlayElement.renderElement.ClearGraphics();

				CSize screenSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
				// The frame spans the whole UI screen size from the origin, and the container gets
				// unit scale, a clear color and z-order 1.
				CRect frame = CGeometry.CRectMake( 0, 0, screenSize.width, screenSize.height );
				CSize deviceScreenSize = SCUtilities.GetDeviceScreenSize();
				CPoint pointer = CGeometry.CPointMake( 1, 1 );

				mPlayElement.renderElement.SetFrame( frame, false );
				mPlayElement.renderElement.SetScaleValue( pointer  );
				mPlayElement.renderElement.SetIsVisible( true );
				mPlayElement.renderElement.SetColor( SCDefaults.SC_CLEAR_COLOR );
				mPlayElement.renderElement.SetZOrder( 1 );

				GameObject mPlayGameObject = mPlayElement.gameObject;

				GameObject animationParent = SCUnityAnimationController.Instance().GetAnimationObjectWithName( animationName );
				if ( animationParent == null )
				{
					// mPlayElement already exists at this point, so MoviePlayDidEnd also releases
					// it and restores the sleep timeout before the return.
					MoviePlayDidEnd(null); return;
				}

				string sortName = "Loading";
				CRenderElement animationElement = animationParent.GetComponent<CRenderElement>();
				animationElement.UpdateSortingLayer(sortName, true);
				
				
				CRect animationFrame = animationElement.GetFrame();
				// The container and the animation are linked both ways, through m_Container and
				// m_ParentElement. The Frame change flag is set so that the container is laid out
				// again on its next update.
				mPlayElement.renderElement.m_Container = animationElement;
				
				mPlayElement.renderElement.SetIsDirty( true );
				mPlayElement.renderElement.mAnyChanges |= Changes.Frame;
				
				animationElement.m_ParentElement = mPlayElement.renderElement;
				animationElement.mParGONeeded = true;
				animationElement.SetupPivotObject();
				animationElement.UpdateLayerMask( animationElement.gameObject.transform, mPlayElement.gameObject.layer );
				
				mPlayElement.renderElement.m_SegAnimPivot = CGeometry.CPointZero;
				mPlayElement.renderElement.mIsSegAnimPivotSet = true;
				
				
				if ( animationElement.mParGONeeded )
				{
					// The local position is set before SetParent is called with worldPositionStays
					// false, so the pivot keeps z -10 relative to the container.
					animationElement.mParGameObject.transform.localPosition = new Vector3( 0, 0, -10 );
					animationElement.mParGameObject.transform.SetParent( mPlayGameObject.transform, false );
				}
				else
				{
					animationParent.transform.SetParent( mPlayGameObject.transform, false );
				}
				
				animationParent.transform.localPosition = new Vector3( 0, 0, 0 );
				animationParent.transform.localScale = new Vector3( 1, -1, -2 );
				
				List<CRenderElement> subElements = animationElement.GetSubElements();
				string language = SCUtilities.GetSelectedLanguage();
				// Only each sub-element's first graphic is examined, and elements without graphics
				// are left alone. The file name is the part after the last slash, or the whole
				// path when there is no slash, because LastIndexOf then gives -1. The prefix is
				// the text before the first underscore, or empty when there is none. Example:
				// "a/b/text_hello.png" gives the file "text_hello.png" and the prefix "text".
				for( var index = 0; index < subElements.Count; index++ )
				{
					CRenderElement currentElement = subElements[index];

					List<string> graphics = currentElement.GetGraphics();
					if( graphics.Count > 0 )
					{
						string spriteName = graphics[0];
						int lastSlashIndex = spriteName.LastIndexOf("/");
						string lastFilename = string.Empty;
						lastFilename = spriteName.Substring(lastSlashIndex + 1, spriteName.Length - lastSlashIndex - 1 );
						
						int underScoreIndex = lastFilename.IndexOf("_");
						string fileTopPathName = string.Empty;
						if( underScoreIndex != -1 )
						{
							fileTopPathName = lastFilename.Substring(0, underScoreIndex );
						}

						// Replace sprite with sprites ( text )
						if( fileTopPathName == "text" )
						{
							// Both the text and the config key come from the whole file name,
							// prefix included, passed through StringByDeletingPathExtenstion.
							string text = CUtilities.StringByDeletingPathExtenstion( lastFilename );
							CRect textFrame = currentElement.GetFrame();

							CTextImageElement textElement = new GameObject().AddComponent<CTextImageElement>();

							// Except on iPad and iPhone4, the text frame is offset by +10 and the
							// sprite object is later placed at y -10, so the two offsets are set
							// as a pair.
							int yOffset = 0;
							if( !SCUtilities.IsDeviceIPad() && !SCUtilities.IsDeviceIPhone4() )
							{
								yOffset = 10;
							}

							textElement.renderElement.SetFrame( CGeometry.CRectMake(0,
							                                          yOffset,
							                                         textFrame.size.width,
							                                         textFrame.size.height), false);
							textElement.SetTextAlignment(TextAlignment.Center);

							textElement.SetText(text);

							SCTextConfigManager.Instance().ApplyConfigToTextElement( textElement, text );

							//For japanese, we need more outline.
							if( language.Contains( "ja"))
							{
								textElement.Set3DTextOutlineWidth( 2 );
							}
							if( !SCUtilities.IsDeviceIPad() )
							{
								textElement.Set3DTextOutlineWidth( 2 );
							}

							// The text element is rendered once into the sub-element, and the
							// sub-element takes its active renderer. The text element is then
							// released and the sub-element's own graphics are cleared.
							currentElement.AddChild( textElement.renderElement, false );
							CRenderElement.UpdateElement( textElement.renderElement );
							currentElement.Start();

							currentElement.mActiveRenderer = textElement.renderElement.mActiveRenderer;
							yOffset = 0;

							if( !SCUtilities.IsDeviceIPad() && !SCUtilities.IsDeviceIPhone4() )
							{
								yOffset = -10;
							}
							textFrame.origin.y += yOffset;

							currentElement.mSpriteGameObject.transform.transform.localPosition = new Vector3( 0,yOffset, 0 );
							
							textElement.renderElement.Release();
							textElement = null;
							currentElement.ClearGraphics();
							currentElement.SetColor(CGeometry.CRectMake( 1, 1, 1, 0 ));
						}
						else
						{

							string lastSpriteName = CUtilities.LastPathComponent( spriteName );
							string lastSpriteNameWithoutExtension = CUtilities.StringByDeletingPathExtenstion( lastSpriteName );
							// Non-iPad devices get the _ip.jpg variant of scn03_01, and for zh-
							// languages also of scn01_01. The check against the localized list
							// still uses the original base name. Example: with a zh- language on a
							// non-iPad device, "scn03_01.png" becomes "scn03_01_ip.jpg", and since
							// "scn03_01" is listed the path becomes
							// "zh-Hans.lproj/assets/images/intro_video/scn03_01_ip.jpg".
							if( !SCUtilities.IsDeviceIPad() && lastSpriteNameWithoutExtension == "scn03_01" )
							{
								lastSpriteName = "scn03_01_ip.jpg";
							}

							// zh- is tested before ja, and both tests use Contains, so any
							// language string containing those letters takes that branch. Other
							// languages, and images missing from the lists, load from the shared
							// intro_video folder.
							if( language.Contains( "zh-") )
							{
								if( !SCUtilities.IsDeviceIPad() && lastSpriteNameWithoutExtension == "scn01_01" )
								{
									lastSpriteName = "scn01_01_ip.jpg";
								}

								List<string> animations = new List<string>{ "scn01_01", "scn01_01_ip", "scn01_03", "scn01_04", "scn01_10", "scn01_11", "scn03_01", "scn03_01_ip", "scn06_02", "scn08_01", "scn08_02" };
								if( animations.Contains(lastSpriteNameWithoutExtension) )
								{
									spriteName = "zh-Hans.lproj/assets/images/intro_video/" + lastSpriteName;
								}
								else
								{
									spriteName = "assets/images/intro_video/" + lastSpriteName;
								}
							}
							else if( language.Contains( "ja") )
							{

								List<string> animations = new List<string>{ "scn01_01", "scn01_03", "scn01_04", "scn08_03", "scn03_01", "scn03_01_ip", "scn03_03", "scn06_02" };
								if( animations.Contains(lastSpriteNameWithoutExtension) )
								{
									spriteName = "ja.lproj/assets/images/intro_video/" + lastSpriteName;
								}
								else
								{
									spriteName = "assets/images/intro_video/" + lastSpriteName;
								}
							}
							else 
							{
								spriteName = "assets/images/intro_video/" + lastSpriteName;
							}
							
							// The list returned by GetGraphics is reused: it is emptied and given
							// the single rewritten path before SetGraphics is called.
							graphics.Clear();
							graphics.Add( spriteName );
							currentElement.SetGraphics( graphics );
						}
					}
				}


				// The flags change only after setup completes, so the early exits above leave
				// mIsPlayStarted false.
				mIsPlayStarted = true;
				mIsFinishedFTUE = false;

				Animator inAnimator = animationParent.GetComponent<Animator>();
				if ( ( animationElement != null ) && ( inAnimator != null ) )
				{
					// The end selector is hooked before MoviePlayDidStart fires the start
					// selector, so the end of the animation reaches MoviePlayDidEnd.
					animationElement.BaseController = inAnimator.runtimeAnimatorController;
					animationElement.OverrideLoopController = inAnimator.runtimeAnimatorController;
					animationElement.OverrideLoopController = null;
					animationElement.AnimationDidEndSelector = new AniamtionSelector( MoviePlayDidEnd );
					MoviePlayDidStart( animationElement );
				}
			}
		}

		public void PlayAnimation()
		{
			if ( ( !mIsPlayEnded ) && ( mIsPlayStarted ) && ( mPlayElement != null ) )
			{
			}
		}

		public void MoviePlayDidStart( object inEle )
		{
			if ( mAnimStart != null )
			{
				mAnimStart( inEle );
			}
		}

		/// <summary>
		/// Sends event 2 and turns off push-notification registration on the device profile, then
		/// calls the end selector before releasing the container. Because mPlayElement is cleared
		/// here, a later StartFTUEAnmiation call can build a new container.
		/// </summary>
		public void MoviePlayDidEnd(object inEle )
		{
			mIsPlayEnded = true;
			mIsFinishedFTUE = true;
			SCEventManager.Instance.SendFTUECompletionEvent(2);

			NotificationInterface.SharedInstance();
			SCDeviceProfileManager.Instance.SetCanRegisterPushNotification( false );

			if ( mAnimEnd != null )
			{
				mAnimEnd( inEle );
			}
			if ( mPlayElement != null )
			{
				Screen.sleepTimeout = -2;
				mPlayElement.renderElement.Release();
				mPlayElement = null;
			}
		}

		public void UnloadFTUEAnimations()
		{
			SCUnityAnimationController getAnim = SCUnityAnimationController.Instance();
			getAnim.UnloadAnimationWithName( "ui_iphone5/ftue_anim" );
			getAnim.UnloadAnimationWithName( "ui_iphone/ftue_anim" );
			getAnim.UnloadAnimationWithName( "ui/ftue_anim" );
			getAnim.UnloadAnimationWithName( "ui_iphone5/ftue_anim_android" );
		}

	}	
}
