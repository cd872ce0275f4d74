/*
 * Callback contract reporting the identifier of a clicked inbox push notification message.
 */
namespace Helpshift {
    public interface IHelpshiftInboxPushNotificationDelegate {
        void OnInboxMessagePushNotificationClicked (string messageIdentifier);
    }
}
