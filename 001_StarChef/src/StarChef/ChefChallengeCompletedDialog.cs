/*
 * Dialog shown when a daily calendar chef challenge is completed. Start and DialogShowComplete set
 * the labels and load the star glow and mystery box animations. Tapping collect opens an entity
 * collection dialog with three of the four configured mystery box rewards, marks the calendar
 * event completed, then closes this dialog. When the reward collection finishes, the user
 * interface scene's reward-collection handler is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
    public class ChefChallengeCompletedDialog : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15091;
        public Text     mHeaderText;
        public Text     mDescTextOne;
        public Text     mDescTextTwo;
        public Text     mCollectText;

        public Button   mCollectButton;
        public GameObject mStarGlowAnim;
        public GameObject mMysteryBoxAnim;

        public override void Awake()
        {
            base.Awake();
        }

        void Start()
        {
            // The header key depends on whether the device is reported as an iPad.
            if (SCUtilities.IsDeviceIPad())
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dl_cal_evnt_comp_hdr");
            }
            else
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dl_cal_evnt_comp_hdr_ip");
            }
            
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescTextOne, "dl_cal_evnt_comp_dwnstrng1");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescTextTwo, "dl_cal_evnt_comp_dwnstrng2");
            mDescTextTwo.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("DL_CAL_EVNT_COMP_DWNSTRNG2") );
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCollectText, "dl_cal_evnt_comp_clt");
            mCollectButton.onClick.AddListener(onCollectButtonTapped);

            // Both animations are loaded here and again in DialogShowComplete. Only the later
            // mystery box load passes an end callback.
            AnimationManager.Instance().LoadAnimationForElement(mStarGlowAnim, "ui/star_glow_anim", null, null, true, 1);
            AnimationManager.Instance().LoadAnimationForElement(mMysteryBoxAnim, "ui/daily_calendar_mystery_box_open_anim", null, null, false, 1 );
        }

        public override void SetupScene()
        {
            base.SetupScene();
        }

        public override void DialogShowComplete( object inObject )
        {
            base.DialogShowComplete(inObject);

            AnimationManager.Instance().LoadAnimationForElement(mStarGlowAnim, "ui/star_glow_anim", null, null, true, 1);

            AnimationManager.Instance().LoadAnimationForElement(mMysteryBoxAnim, "ui/daily_calendar_mystery_box_open_anim", null, null, false, 1, DailyCalendarMysteryBoxAnimationEnded);
        }

        public void onCollectButtonTapped()
        {
            // The rewards are read and shown before the event is marked completed, and this dialog
            // closes last.
            ShowRewardCollection();
            UpdateEventCompletion();
            CloseDialog();
        }

        public void ShowRewardCollection()
        {
            int eventId = SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId();
            int rewardXp = SCDailyCalendarEventConfigManager.Instance.GetMysteryBoxRewardXp(eventId);
            int rewardCoins = SCDailyCalendarEventConfigManager.Instance.GetMysteryBoxRewardCoins(eventId);
            int rewardCash = SCDailyCalendarEventConfigManager.Instance.GetMysteryBoxRewardCash(eventId);
            int rewardGoodies = SCDailyCalendarEventConfigManager.Instance.GetMysteryBoxRewardGoodies(eventId);

            // There is one pair per reward type, mapping entity id to amount, in the order coins,
            // XP, cash, goodies.
            List<KeyValuePair<int,int>> entityList = new List<KeyValuePair<int, int>>();
            entityList.Add(new KeyValuePair<int, int>((int)SCGameEntityId.eSCGameEntityIdCollectibleCoins, rewardCoins));
            entityList.Add(new KeyValuePair<int, int>((int)SCGameEntityId.eSCGameEntityIdCollectibleXP, rewardXp));
            entityList.Add(new KeyValuePair<int, int>((int)SCGameEntityId.eSCGameEntityIdCollectibleCash, rewardCash));
            entityList.Add(new KeyValuePair<int, int>((int)SCGameEntityId.eSCGameEntityIdCollectibleGoodies, rewardGoodies));

            // Random.Range with int bounds excludes the upper bound, so index runs from 0 to 3 and
            // exactly one reward is dropped. For example, index 2 removes cash, leaving coins, XP
            // and goodies.
            int index = UnityEngine.Random.Range(0, 4);
            entityList.RemoveAt(index);

            SceneHandler.Instance().ShowEntityCollectionDialog(entityList, SceneHandler.SceneType.EntityCollectionDialog, 90);

            SCUserInterfaceScene parentScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            // The collection dialog is looked up after it is shown so that its finish selector can
            // route to the parent scene's DailyCalendarEventRewardCollectionEnded. If the lookup
            // returns null, no callback is set.
            EntityCollectionDialog entityCollDialog = SceneHandler.Instance().GetDialogScene<EntityCollectionDialog>(SceneHandler.SceneType.EntityCollectionDialog);
            if (entityCollDialog != null)
            {
                entityCollDialog.SetCollectionDidFinishSelector(new CSelectorWithParam(parentScene.DailyCalendarEventRewardCollectionEnded));
            }
            
        }

        public void UpdateEventCompletion()
        {
            SCDailyCalendarEventManager.Instance.CalendarEventCompleted();
        }

        public void DailyCalendarMysteryBoxAnimationEnded(UnityEngine.Object inObject)
        {
            
        }
    }
}
