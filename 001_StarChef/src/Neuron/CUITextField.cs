/*
 * Lets the player edit a restaurant name with the device's touch keyboard. setTextStyle sizes a
 * tap area from the screen and font size, then opens the keyboard. Each GUI pass checks whether
 * the keyboard is done; if so, it cuts the text to 13 text elements, stores it and passes it to
 * onDoneWithKeyboard. A tap on the invisible button reopens the keyboard.
 */
namespace Neuron
{
	using System;
	using UnityEngine;
	using StarChef;
	using System.Globalization;
	
	public class CUITextField : MonoBehaviour
	{
		protected  GUIStyle mEditFieldStyle;
		private readonly int MAX_NAME_LENGTH = 13;
		private int mTextFieldWidth = 0;
		private int mTextFieldHeight = 0;
		private float mTopCoord = 0;
		public String mRestaurantName = String.Empty;
		private TouchScreenKeyboard keyboard; 
		
		public Action<String> onDoneWithKeyboard;
		
		public void SetRestaurantName(String restaurantName)
		{
			mRestaurantName = restaurantName;
		}
		
		public String GetRestaurantName()
		{
			return 	mRestaurantName;
		}
		
		private void Awake()
		{
			InitTextStyle();
		}
		
		private void InitTextStyle()
		{
			mEditFieldStyle = new GUIStyle();
			mEditFieldStyle.alignment = TextAnchor.MiddleCenter;
		}
		
		public void setTextStyle(String fontName, int fontSize, Color32 color)
		{
			InitTextStyle();
			mEditFieldStyle.normal.textColor = color;
			
			if(StarChef.SCUtilities.IsDeviceIPad() == true)
			{
				mTextFieldWidth = Screen.width/5*3;
				mTextFieldHeight = fontSize*2;
				// Same averaging as the branch below, but scaled by 580 instead of 330.
				mEditFieldStyle.fontSize = (Mathf.FloorToInt(Screen.width*fontSize/580) + Mathf.FloorToInt(Screen.height*fontSize/580))/2;
				mTopCoord = Screen.height/2-mTextFieldHeight/1.3f;
			}
			else
			{
				mTextFieldWidth = Screen.width/5*3;
				mTextFieldHeight = (int)(fontSize*5.5f);
				// Integer division runs before FloorToInt. Example on a 1080×1920 phone with size
				// 20: 21600/330 is 65 and 38400/330 is 116, so the font size is 90; the height is
				// 110 and the width 648.
				mEditFieldStyle.fontSize = (Mathf.FloorToInt(Screen.width*fontSize/330) + Mathf.FloorToInt(Screen.height*fontSize/330))/2;
				mTopCoord = Screen.height/2-mTextFieldHeight/1.4f;
			}
			
			mEditFieldStyle.font = SCFontManager.getFontByName(fontName);
			
			// OnGUI reads this keyboard, so this call has to come before the first GUI pass; the
			// current name is both the initial text and the placeholder.
			keyboard = TouchScreenKeyboard.Open(mRestaurantName, TouchScreenKeyboardType.Default, false, false, false, false, mRestaurantName);
		}
		
		public void closeKeyBoard()
		{
			 if(keyboard.active)
			{					
				keyboard.active = false;
			}
		}
		
		private void OnGUI()
		{
			// This branch runs on every GUI pass while the keyboard reports done.
			if(keyboard.done == true)
			{
				String newName = String.Empty;
				StringInfo newInfo = new StringInfo();
				newInfo.String = keyboard.text;
				// StringInfo counts text elements, so a character built from several chars, such
				// as a surrogate pair, counts once toward the limit.
				if(newInfo.LengthInTextElements > MAX_NAME_LENGTH)
				{
					newName = newInfo.SubstringByTextElements(0, MAX_NAME_LENGTH);
				}
				else
				{
					newName = keyboard.text;
				}
				
				mRestaurantName = newName;
				
				if(onDoneWithKeyboard != null)
				{
					onDoneWithKeyboard(mRestaurantName);	
				}
			} 
			
			// GUIStyle.none draws nothing, so the button is an invisible tap area, centred
			// horizontally and placed at mTopCoord.
			if(GUI.Button(new Rect(Screen.width/2-mTextFieldWidth/2, mTopCoord, mTextFieldWidth, mTextFieldHeight), String.Empty, GUIStyle.none )) 
			{
				keyboard = TouchScreenKeyboard.Open(mRestaurantName, TouchScreenKeyboardType.Default, false, false, false, false, mRestaurantName);
				Debug.Log("Clicked the button with an image");
			}  
		}
	}
}
