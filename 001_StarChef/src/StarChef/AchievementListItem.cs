/*
 * Holds references to one achievement row's widgets, plus the achievement it currently shows,
 * which the dialog reads when claiming.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef {
public class AchievementListItem : MonoBehaviour {
	public Image 	mIcon;
	public Image	mProgressBar;
	public Image	mProgressBg;
	public Image 	mTick;
	public Image 	mCashIcon;
	public Image	mXPIcon;
	public Button	mClaimButton;
	public Text		mHeaderText;
	public Text		mDescriptionText;
	public Text		mProgressText;
	public Text		mClaimButtonText;
	public Text		mCashText;
	public Text		mXpText;
	public SCAchievementInfo	mAchievementInfo;
}
}
