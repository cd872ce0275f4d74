/*
 * Holds the SDK version string, sent with every request as sdk_ver, and the file names for batched
 * events, in-app purchase events, game config, fingerprint, event list, settings, user data and
 * A/B test data.
 */
namespace SegTar
{
    
    public class STEConstants
    {
        public const string kSDKVersion = "2.01";
        public const string kBatchedEventsFile = "batchedEvents.dat";
        public const string kBatchedIAPEventsFile = "batchedIAPEvents.dat";
        public const string kGameConfigFile = "gameconfig.dat";
        public const string kFingerPrintFile = "fingerprint.dat";
        public const string kEventNameListFile = "eventlist.dat";
        public const string kEventSettingsFile = "settings.dat";
        public const string kUserDataFile = "sessionuserdata.dat";
        public const string kABTestDataFile = "abtestdata.dat";



    }

}
