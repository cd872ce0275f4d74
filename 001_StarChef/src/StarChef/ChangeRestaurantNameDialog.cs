using UnityEngine;
using System;
using System.Globalization;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
		public class ChangeRestaurantNameDialog : DialogScene
		{
				private const uint kMaxLenghtForName = 20;
				public ChangeRestaurantNameDialogTags m_ChangeName;//restaurant object
				private UnityEngine.TouchScreenKeyboard mKeyboard;
				private string mRestaurantName;
				private Vector3 mDialogHolderInitPos;	
				private Button mOkButton;
				private string mPrevInput;
				private string mSpecialChars = "!@#$%^&*()+-_=[]{};:,.<>/?|~`" + "\"" + @"\"+ "\"";		

				private void Initialize ()
				{	
						CanCloseDialogForOutsideTap = true;
						mDialogHolderInitPos = m_ChangeName.m_DialogHolderGO.transform.localPosition;
						m_ChangeName.m_InputTextBtn.onClick.RemoveAllListeners ();
						m_ChangeName.m_InputTextBtn.onClick.AddListener (() => {
								OnInputTextTapped ();
						});
		
						if (m_ChangeName.m_InputField != null) {
								m_ChangeName.m_InputField.gameObject.SetActive (false);
						}
						mOkButton = m_ChangeName.m_OkBtn.GetComponent<Button> ();
				}
	
				public override void SetupScene ()
				{
						base.SetupScene ();
						Initialize ();
						m_ChangeName.m_RestNameTextAlt.gameObject.SetActive (true);
						SCTextConfigManager.Instance ().ApplyTextToTextComponent (m_ChangeName.m_HeaderText, "ch_name_sc_header");
						SCTextConfigManager.Instance ().ApplyTextToTextComponent (m_ChangeName.m_OkText, "ch_name_sc_ok");
						SCTextConfigManager.Instance ().ApplyTextToTextComponent (m_ChangeName.m_RestNameText, "ch_name_sc_name");
						m_ChangeName.m_RestNameText.SetText (SCUserDetailsManager.Instance.GetRestaurantName ());
						m_ChangeName.m_RestNameText.alignment = TextAnchor.MiddleCenter;
						mRestaurantName = SCUserDetailsManager.Instance.GetRestaurantName ();
						m_ChangeName.m_RestNameTextAlt.NeedsToUpdate ();
						if (m_ChangeName.m_InputField != null) {
								m_ChangeName.m_InputField.text = mRestaurantName;
						}

						//Hide close button if it's not iPad and if main tutorial is active

						if (!SCUtilities.IsDeviceIPad() && SCTutorialManager.Instance().GetIsTutorialActive()) {
								if (!SCTutorialManager.Instance().IsTutorialStepCompleted(1002)) {
										m_ChangeName.m_CloseBtn.SetActive (false);
								}
						}

						if (m_ChangeName.m_CloseBtn != null && m_ChangeName.m_CloseBtn.GetComponent<Button> () != null) {
								Button closeBtn = m_ChangeName.m_CloseBtn.GetComponent<Button> ();
								closeBtn.onClick.RemoveAllListeners ();
								closeBtn.onClick.AddListener (() => {
										CloseDialog ();
								});
						}
						m_ChangeName.m_OkBtn.SetActive(false);
						if (m_ChangeName.m_OkBtn != null && m_ChangeName.m_OkBtn.GetComponent<Button> () != null) {
								Button okBtn = m_ChangeName.m_OkBtn.GetComponent<Button> ();
								okBtn.onClick.RemoveAllListeners ();
								okBtn.onClick.AddListener (() => {
										SCAudioManager.SC_PLAY_SFX ("tap");
										OkButtonTapped ();
								});
						}
				}

				public override void DialogShowComplete (object inObject)
				{
						base.DialogShowComplete (inObject);
						EnableDoneButton (true);
						mKeyboard = UnityEngine.TouchScreenKeyboard.Open (mRestaurantName, TouchScreenKeyboardType.Default, false, false, false, false, mRestaurantName);
						mPrevInput = mRestaurantName;
						ShiftDialog();
				}
				
				public void EnableDoneButton (bool inState)
				{
						if (mOkButton.interactable != inState) {
								mOkButton.interactable = inState;
								if (inState) {
										m_ChangeName.m_OkText.SetButtonTextEnable (true);
								} else {
										m_ChangeName.m_OkText.SetButtonTextEnable (false);
								}
						}
				}

				public void OnInputTextTapped ()
				{
						mKeyboard = UnityEngine.TouchScreenKeyboard.Open (mRestaurantName, TouchScreenKeyboardType.Default, false, false, false, false, mRestaurantName);
						ShiftDialog();
				}

				private void ShiftDialog()
				{
						Vector3 keyboardPos = mDialogHolderInitPos;	
						
						if ( SCUtilities.IsDeviceIPad() ){
								if (SCTutorialManager.Instance ().GetIsTutorialActive ()) {
										keyboardPos.y += 70.0f;
								} else {
										keyboardPos.y += 140.0f;
								}
						}
						else{
								if (SCTutorialManager.Instance ().GetIsTutorialActive ()) {
										keyboardPos.y += 40.0f;
								} else {
										keyboardPos.y += 80.0f;
								}
						}

						LeanTween.moveLocalY(m_ChangeName.m_DialogHolderGO, keyboardPos.y, 0.5f).setOnComplete(() => {
								m_ChangeName.m_OkBtn.SetActive(false);
						});
				}

				public void OkButtonTapped ()
				{
						if (SCTutorialManager.Instance ().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback ((uint)ChangeRestaurantNameTags.eSCChangeNameOkBtn)) {
								return;
						}

						string s = mRestaurantName;
						
						if (s.Trim ().Length > 0) {
								SCUserDetailsManager.Instance.SetRestaurantNameOfUser (s);	
						}	
						EnableDoneButton (false);
						SCUserStateManager.Instance.SaveUserStateForPlayer (true);									
						CTimeManager.Instance ().PerformSelectorOnObjectAfterDelay (new CSelector (RestaurentNameInBoard), this, 0.1f);
				}

				private void RestaurentNameInBoard ()
				{
						SCGameObjectManager.Instance.ShowRestaurentNameInBoard (false);
						CloseDialog ();
				}
				
				private void Update ()
				{
						if (mKeyboard != null) {
								if (mKeyboard.done) {
										string keyinput = string.Empty;
										StringInfo s = new StringInfo ();
										s.String = mKeyboard.text;
										if (s.LengthInTextElements > kMaxLenghtForName) {
												keyinput = s.SubstringByTextElements (0, (int)kMaxLenghtForName);
										} else {
												keyinput = mKeyboard.text;
										}
					
										LeanTween.moveLocalY(m_ChangeName.m_DialogHolderGO, mDialogHolderInitPos.y, 0.5f).setOnComplete(() => {
												m_ChangeName.m_OkBtn.SetActive(true);
										});
										mRestaurantName = keyinput;
										if (mRestaurantName.Length > kMaxLenghtForName) {
												mRestaurantName = mRestaurantName.Substring (0, (int)kMaxLenghtForName);
										}
										onDoneWithKeyboard (mRestaurantName);
								} else {
										ValidateAndUpdateInput ();
								}
						}
				}

				private void onDoneWithKeyboard (string resturaName)
				{
						if (resturaName.Length > kMaxLenghtForName) {
								resturaName = resturaName.Substring (0, (int)kMaxLenghtForName);
						}
						m_ChangeName.m_RestNameText.SetText (resturaName);
						m_ChangeName.m_RestNameTextAlt.NeedsToUpdate ();
				}

				private void ValidateAndUpdateInput ()
				{
						if (mKeyboard != null) {
								string k = mKeyboard.text;
								if (mPrevInput != k) {
										if (k.Length == 0 && k == " ") {
												k = string.Empty;
										}
					
										if (k.Length > kMaxLenghtForName) {
												k = k.Substring (0, (int)kMaxLenghtForName);
										}
					
										string restName = string.Empty;
										for (int i = 0; i < k.Length; i++) {
												bool bisValid = true;
												for (int j = 0; j < mSpecialChars.Length && bisValid; j++) {
														if (k [i] == mSpecialChars [j]) {
																bisValid = false;
														}
												}
												if (bisValid) {
														restName += k [i];
												}
										}
										k = restName;
					
										if (k.Length >= 1) {
												EnableDoneButton (true);
										} else {
												EnableDoneButton (false);
										}
										mKeyboard.text = k;
										mPrevInput = k;
								}
						}
				}
			
				public void onValueChange (string inString)
				{
						if (inString.Length >= 1) {
								EnableDoneButton (true);
						} else {
								EnableDoneButton (false);
						}
				}

				private bool IsSpecialCharacter (char inCharacter)
				{
						bool bisSpecial = false;
						string specialChar = "!@#$%^&*()+-_=[]{};:,.<>/?|~`" + "\"" + @"\";
						if (specialChar.Contains (inCharacter.ToString ())) {
								bisSpecial = true;
						}
						return bisSpecial;
				}
				
				public void OnValueChanged (string inString)
				{
						if (inString.Length > 0) {
								mRestaurantName = inString;
								EnableDoneButton (true);
								m_ChangeName.m_OkBtn.SetActive (true);
						} else {
								EnableDoneButton (false);
						}
				}

				public void OnEndEdit (string inString)
				{
						if (inString.Length > 0) {
								mRestaurantName = inString;
								EnableDoneButton (true);
								m_ChangeName.m_OkBtn.SetActive (true);
						} else {
								EnableDoneButton (false);
						}
				}
				public void closeKeyBoard ()
				{
						if (mKeyboard != null && mKeyboard.active) {
								mKeyboard.active = false;
						}
				}
				
				public override void CloseDialog ()
				{
						#if UNITY_IPHONE						
						bool isValid = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback((uint)ChangeRestaurantNameTags.eSCChangeNameCloseBtn);
						
						if (!isValid)
						#endif
						{
								LeanTween.cancel(m_ChangeName.m_DialogHolderGO);
								closeKeyBoard();
								base.CloseDialog();							
						}
				}
		}
}
