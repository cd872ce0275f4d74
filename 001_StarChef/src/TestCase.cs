/*
 * Registers an initialization handler, selects the development server, turns on debug logs and
 * then calls Init. On success, the handler sends one sample user event with an id and two detail
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using SegTar;

public class TestCase : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Subscribing before Init puts the handler in place before initialization can report
        // completion.
        SegTarEventsManager.OnSDKInitalizationComplete += OnSDKInitalizationComplete;

        SegTarEventsManager.Instance.EnableServer(eSTEServerType.development_server);
        SegTarEventsManager.Instance.EnableDebugLogs(true);
        SegTarEventsManager.Instance.Init(inApiKey: "com.ZaldaLia.starchef", inSecretKey: "YOUR_SEGTAR_SECRET_KEY");
    }

    void OnSDKInitalizationComplete(bool success)
    {
        // Nothing is sent when initialization fails.
        if (success)
        {
            STEUserEvent user = new STEUserEvent();
user.gcID = "gc1234567890";
user.details = new Dictionary<string, object>()
{
     { "l", 1 },
     { "cash", 840 }
};
SegTarEventsManager.Instance.SendUserEvent(user);
        }
    }
}
