using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	/// <summary>
	/// The rest of SCUtilities: the device type, the UI canvas, UI sizes and positions, fades
	/// and other small animations, the flying "tap to confirm" text and the alerts.
	/// </summary>
	public static partial class SCUtilities
	{
		private const float kFlyingTextRiseDuration = 1.5f;
		private const float kFlyingTextFadeDuration = 0.5f;
		private const float kFlyingTextDefaultRise = 60.0f;
		private const float kScaleUpAndDownScale = 1.1f;
		private const float kScaleUpAndDownDuration = 0.5f;

		// What CLocalizationManager answers for every key while localization is off.
		private const string kNoLocalizedValue = "no_value";

		#region Device type

		/// <summary>
		/// One of SCDeviceType, as an int.
		/// </summary>
		public static int GetDeviceType()
		{
			SCDeviceType deviceType = SCDeviceType.iPhone;
			if (IsDeviceIPad())
			{
				deviceType = SCDeviceType.iPad;
			}
			else if (IsDeviceIPhoneX())
			{
				deviceType = SCDeviceType.iPhoneX;
			}
			else if (IsDeviceIPhone6Plus())
			{
				deviceType = SCDeviceType.iPhone6Plus;
			}
			else if (IsDeviceIPhone6())
			{
				deviceType = SCDeviceType.iPhone6;
			}
			else if (IsDeviceIPhone5() || IsWideScreenDisplay())
			{
				deviceType = SCDeviceType.iPhone5;
			}
			return (int)deviceType;
		}

		#endregion

		#region Canvas, sizes and positions

		/// <summary>
		/// The canvas that the game's UI (dialogs, HUD, alerts) is built on.
		/// </summary>
		public static GameObject GetCurrentUICanvasObject()
		{
			if (SceneHandler.Instance() != null)
			{
				return SceneHandler.Instance().gameObject;
			}
			if (SCStarChefDelegate.Instance() != null)
			{
				return SCStarChefDelegate.Instance().LoadedCanvas;
			}
			return null;
		}

		private static CPoint GetUIScale()
		{
			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			if (userInterfaceScene == null)
			{
				return CGeometry.CPointMake(1.0f, 1.0f);
			}
			return userInterfaceScene.GetFinalScaleValue();
		}

		/// <summary>
		/// A horizontal length of the UI layout in the scale the UI is shown at.
		/// </summary>
		public static float GetUIScaledX(float inValue)
		{
			return inValue * GetUIScale().x;
		}

		public static float GetUIScaledY(float inValue)
		{
			return inValue * GetUIScale().y;
		}

		public static CSize GetUIScaledSize(CSize inSize)
		{
			CPoint scale = GetUIScale();
			return CGeometry.CSizeMake(inSize.width * scale.x, inSize.height * scale.y);
		}

		public static CRect GetUIScaledRect(CRect inRect)
		{
			CPoint scale = GetUIScale();
			return CGeometry.CRectMake(inRect.origin.x * scale.x, inRect.origin.y * scale.y, inRect.size.width * scale.x, inRect.size.height * scale.y);
		}

		/// <summary>
		/// A point of the UI layout (origin at the top left, y down) as a position on the canvas
		/// (origin at the centre, y up).
		/// </summary>
		public static Vector3 GetOnCanvasPositionForCPoint(CPoint inPoint)
		{
			Vector2 canvasSize = Vector2.zero;
			GameObject canvas = GetCurrentUICanvasObject();
			if (canvas != null && canvas.GetComponent<RectTransform>() != null)
			{
				Rect canvasRect = canvas.GetComponent<RectTransform>().rect;
				canvasSize = new Vector2(canvasRect.width, canvasRect.height);
			}
			CSize uiSize = SCUserInterfaceManager.Instance().GetUIScreenSize();
			if (uiSize.width <= 0.0f || uiSize.height <= 0.0f)
			{
				uiSize = CGeometry.CSizeMake(canvasSize.x, canvasSize.y);
			}
			if (uiSize.width <= 0.0f || uiSize.height <= 0.0f)
			{
				return new Vector3(inPoint.x, -inPoint.y, 0.0f);
			}
			if (canvasSize.x <= 0.0f || canvasSize.y <= 0.0f)
			{
				canvasSize = new Vector2(uiSize.width, uiSize.height);
			}
			float x = (inPoint.x / uiSize.width - 0.5f) * canvasSize.x;
			float y = (0.5f - inPoint.y / uiSize.height) * canvasSize.y;
			return new Vector3(x, y, 0.0f);
		}

		/// <summary>
		/// The centre of a rect of the UI layout as a position on the canvas.
		/// </summary>
		public static Vector3 GetOnCanvasPositionForCRect(CRect inRect)
		{
			return GetOnCanvasPositionForCPoint(CGeometry.CPointMake(CGeometry.CRectGetMidX(inRect), CGeometry.CRectGetMidY(inRect)));
		}

		/// <summary>
		/// The size the text takes on one line in the font at the given size.
		/// </summary>
		public static CSize GetPixelSizeOfStringWithFont(string inText, string inFontName, int inFontSize)
		{
			TextGenerationSettings settings = new TextGenerationSettings();
			settings.fontSize = inFontSize;
			settings.lineSpacing = 1.0f;
			settings.scaleFactor = 1.0f;
			TextGenerator generator = new TextGenerator();
			return CGeometry.CSizeMake(generator.GetPreferredWidth(inText, settings), generator.GetPreferredHeight(inText, settings));
		}

		public static int LayerNameToLayerIndex(string inLayerName)
		{
			return LayerMask.NameToLayer(inLayerName);
		}

		#endregion

		#region Animations

		private static float GetAlpha(GameObject inObject)
		{
			Image[] images = inObject.GetComponentsInChildren<Image>(true);
			if (images != null && images.Length > 0)
			{
				return images[0].color.a;
			}
			Text[] texts = inObject.GetComponentsInChildren<Text>(true);
			if (texts != null && texts.Length > 0)
			{
				return texts[0].color.a;
			}
			return 1.0f;
		}

		/// <summary>
		/// Fades the object's images and texts from the alpha they have when the fade starts to
		/// inAlpha, over inDuration seconds after inDelay seconds. The selectors get the object.
		/// </summary>
		public static LTDescr Fade(GameObject inObject, float inDuration, float inDelay, float inAlpha, AnimationDidStartSelector inWillStartSelector = null, AnimationDidEndSelector inDidEndSelector = null)
		{
			if (inObject == null)
			{
				return null;
			}
			float fromAlpha = 1.0f;
			return LeanTween.value(inObject, 0.0f, 1.0f, inDuration).setDelay(inDelay).setOnStart(() =>
			{
				if (inObject != null)
				{
					fromAlpha = GetAlpha(inObject);
				}
				if (inWillStartSelector != null)
				{
					inWillStartSelector(inObject);
				}
			}).setOnUpdate((float inProgress) =>
			{
				if (inObject != null)
				{
					GameObject_Ext.SetAlpha(inObject, fromAlpha + (inAlpha - fromAlpha) * inProgress);
				}
			}).setOnComplete(() =>
			{
				if (inObject != null)
				{
					GameObject_Ext.SetAlpha(inObject, inAlpha);
				}
				if (inDidEndSelector != null)
				{
					inDidEndSelector(inObject);
				}
			});
		}

		/// <summary>
		/// Fades the element from its alpha to inAlpha, over inDuration seconds after inDelay
		/// seconds, and gives the running animation.
		/// </summary>
		public static CFadeAnimation Fade(CRenderElement inElement, float inDuration, float inDelay, float inAlpha)
		{
			CFadeAnimation fadeAnimation = new CFadeAnimation().Init(inDuration, inAlpha);
			fadeAnimation.SetDelay(inDelay);
			inElement.AddAnimation(fadeAnimation);
			return fadeAnimation;
		}

		/// <summary>
		/// The first animation of the list with the tag, or null.
		/// </summary>
		public static CAnimation AnimationWithTag(List<CAnimation> inAnimations, int inTag)
		{
			if (inAnimations != null)
			{
				for (int i = 0; i < inAnimations.Count; i++)
				{
					if (inAnimations[i] != null && inAnimations[i].GetTag() == inTag)
					{
						return inAnimations[i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Stops every animation of the element that has the tag.
		/// </summary>
		public static void RemoveAnimationWithTag(CRenderElement inElement, int inTag)
		{
			if (inElement == null)
			{
				return;
			}
			List<CAnimation> animations = inElement.Animations();
			for (int i = 0; i < animations.Count; i++)
			{
				if (animations[i] != null && animations[i].GetTag() == inTag)
				{
					inElement.RemoveAnimation(animations[i]);
				}
			}
		}

		/// <summary>
		/// Makes the object grow a little and shrink back, over and over, to draw the eye to it.
		/// </summary>
		public static void ScaleUpAndDownAnimation(GameObject inObject)
		{
			if (inObject == null)
			{
				return;
			}
			Vector3 scale = inObject.transform.localScale;
			LeanTween.scale(inObject, new Vector3(scale.x * kScaleUpAndDownScale, scale.y * kScaleUpAndDownScale, scale.z), kScaleUpAndDownDuration).setEase(LeanTweenType.easeInOutSine).setLoopPingPong();
		}

		/// <summary>
		/// Shows the text of the key over the object; it rises, fades and goes. With inOnCanvas
		/// the text is put on the UI canvas at the object's place (so a list's mask does not cut
		/// it), otherwise under the object itself.
		/// </summary>
		public static void ShowFlyingTextForObject(GameObject inObject, string inTextKey, bool inOnCanvas = false)
		{
			if (inObject == null)
			{
				return;
			}
			GameObject parent = inObject;
			if (inOnCanvas && GetCurrentUICanvasObject() != null)
			{
				parent = GetCurrentUICanvasObject();
			}

			GameObject textObject = new GameObject("FlyingText");
			RectTransform textTransform = textObject.AddComponent<RectTransform>();
			textObject.transform.SetParent(parent.transform, false);
			textObject.layer = inObject.layer;

			Text label = textObject.AddComponent<Text>();
			Text sample = inObject.GetComponentInChildren<Text>(true);
			if (sample != null)
			{
				label.font = sample.font;
				label.fontSize = sample.fontSize;
				label.color = sample.color;
			}
			label.alignment = TextAnchor.MiddleCenter;
			label.horizontalOverflow = HorizontalWrapMode.Overflow;
			label.raycastTarget = false;
			label.text = GetLocalizedText(inTextKey);

			float rise = kFlyingTextDefaultRise;
			RectTransform objectTransform = inObject.GetComponent<RectTransform>();
			if (objectTransform != null && objectTransform.sizeDelta.y > 0.0f)
			{
				rise = objectTransform.sizeDelta.y;
			}
			textTransform.sizeDelta = new Vector2(label.preferredWidth, label.fontSize * 1.5f);
			textObject.transform.localScale = Vector3.one;
			if (parent == inObject)
			{
				textObject.transform.localPosition = Vector3.zero;
			}
			else
			{
				textObject.transform.position = inObject.transform.position;
			}

			LeanTween.moveLocalY(textObject, textObject.transform.localPosition.y + rise, kFlyingTextRiseDuration).setEase(LeanTweenType.easeOutSine).setOnComplete(() =>
			{
				Fade(textObject, kFlyingTextFadeDuration, 0.0f, 0.0f, null, FlyingTextDidEnd);
			});
		}

		private static void FlyingTextDidEnd(UnityEngine.Object inObject)
		{
			GameObject textObject = inObject as GameObject;
			if (textObject != null)
			{
				UnityEngine.Object.Destroy(textObject);
			}
		}

		#endregion

		#region Alerts

		/// <summary>
		/// The text of the key; a text that is no key comes back as it is.
		/// </summary>
		private static string GetLocalizedText(string inKey)
		{
			if (string.IsNullOrEmpty(inKey))
			{
				return string.Empty;
			}
			string text = CLocalizationManager.Instance().GetLocalizedStringForKey(inKey, inKey);
			if (string.IsNullOrEmpty(text) || text == kNoLocalizedValue)
			{
				return inKey;
			}
			return text;
		}

		/// <summary>
		/// An alert with one OK button; title and message are keys.
		/// </summary>
		public static void ShowAlertDialogForKey(string inTitleKey, string inMessageKey)
		{
			ShowAlert(GetLocalizedText(inTitleKey), GetLocalizedText(inMessageKey), 0, GetLocalizedText("OK"), string.Empty);
		}

		/// <summary>
		/// An alert whose answer goes to the main scene with inTag. The title and button texts may
		/// be keys; the message is shown as given. With no cancel text it has one button.
		/// </summary>
		public static void ShowAlertDialogForString(string inTitle, string inMessage, long inTag = 0, string inOkText = "OK", string inCancelText = null)
		{
			ShowAlert(GetLocalizedText(inTitle), inMessage, inTag, GetLocalizedText(inOkText), GetLocalizedText(inCancelText));
		}

		public static void ShowAlertDialogForStringOKCancel(string inTitle, string inMessage, long inTag, string inOkText, string inCancelText)
		{
			ShowAlert(GetLocalizedText(inTitle), inMessage, inTag, GetLocalizedText(inOkText), GetLocalizedText(inCancelText));
		}

		/// <summary>
		/// Shows the game's alert view and keeps its entry in mAlertInfo while it is up. The OK
		/// button answers 0 and the cancel button 1, as SCMainScene.OnAlertFinish reads them.
		/// </summary>
		private static void ShowAlert(string inTitle, string inMessage, long inTag, string inOkText, string inCancelText)
		{
			Dictionary<string, object> alertInfo = new Dictionary<string, object>();
			alertInfo.Add("tag", inTag);
			alertInfo.Add("title", inTitle);
			alertInfo.Add("message", inMessage ?? string.Empty);
			alertInfo.Add("ok_text", inOkText);
			alertInfo.Add("cancel_text", inCancelText);

			if (string.IsNullOrEmpty(inCancelText))
			{
				AlertView1 alertView = SCDialogManager.Instance.LoadAlertView<AlertView1>((int)inTag);
				if (alertView == null)
				{
					DebugLog.Log("Alert not shown (no alert view): " + inTitle + " - " + inMessage);
					return;
				}
				alertView.alertTag = (int)inTag;
				alertView.title = inTitle;
				alertView.message = inMessage ?? string.Empty;
				alertView.buttonText = inOkText;
				ListenBeforeAlertButton(alertView.m_Button, alertInfo, alertView.OnClick_Button);
				mAlertInfo.Add(alertInfo);
				alertView.Show();
			}
			else
			{
				AlertView2 alertView = SCDialogManager.Instance.LoadAlertView<AlertView2>((int)inTag);
				if (alertView == null)
				{
					DebugLog.Log("Alert not shown (no alert view): " + inTitle + " - " + inMessage);
					return;
				}
				alertView.alertTag = (int)inTag;
				alertView.title = inTitle;
				alertView.message = inMessage ?? string.Empty;
				alertView.button1Text = inCancelText;
				alertView.button2Text = inOkText;
				ListenBeforeAlertButton(alertView.m_Button1, alertInfo, alertView.OnClick_Button1);
				ListenBeforeAlertButton(alertView.m_Button2, alertInfo, alertView.OnClick_Button2);
				mAlertInfo.Add(alertInfo);
				alertView.Show();
			}
		}

		/// <summary>
		/// Takes the alert's entry off mAlertInfo before the button's own answer runs, so that an
		/// alert shown by that answer stays on the list.
		/// </summary>
		private static void ListenBeforeAlertButton(GameObject inButtonObject, Dictionary<string, object> inAlertInfo, UnityEngine.Events.UnityAction inButtonAction)
		{
			Button button = (inButtonObject != null) ? inButtonObject.GetComponent<Button>() : null;
			if (button == null)
			{
				return;
			}
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
				mAlertInfo.Remove(inAlertInfo);
				if (mAlertInfo.Count == 0)
				{
					mDelayedBackSwitch = false;
				}
			});
			button.onClick.AddListener(inButtonAction);
		}

		#endregion
	}
}
