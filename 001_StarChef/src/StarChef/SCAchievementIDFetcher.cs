/*
 * Keeps an in-memory table that maps achievement keys, taken as constants from SCGameCenterHeader,
 * to fixed string identifiers, and answers lookups against it through one shared instance. The
 * static readonly field builds that instance: its constructor first creates the dictionary and
 * then fills it through MapIDs, so the table is complete before Instance can return it.
 * GetGameCenterAchievementID only reads the table and returns the stored string, or string.Empty
 * for a key that was never mapped. Within this class, the table changes only inside MapIDs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace StarChef
{
    /// <summary>
    /// Maps achievement keys to identifier strings; the shared instance is reached through
    /// Instance, though the public constructor still lets callers build separate copies.
    /// </summary>
    public class SCAchievementIDFetcher
    {
        /// <summary>
        /// Created once per application domain when the type is first used, and never replaced
        /// afterwards because the field is readonly.
        /// </summary>
        private static readonly SCAchievementIDFetcher instance = new SCAchievementIDFetcher();

        /// <summary>
        /// Keyed by the SCGameCenterHeader constants with the identifier strings as values; it
        /// stays null until the constructor assigns it.
        /// </summary>
        private Dictionary<string, string> mAchievementIDs; 

        /// <summary>
        /// An explicit static constructor, even an empty one, makes C# run the field initializer
        /// above when the class is first used rather than at some earlier point the runtime may
        /// choose.
        /// </summary>
        static SCAchievementIDFetcher()
        {
        }

        /// <summary>
        /// Each call builds and fills its own dictionary, so an instance made here shares nothing
        /// with Instance.
        /// </summary>
        public SCAchievementIDFetcher()
        {
            // Must come before MapIDs, because MapIDs writes through the indexer and would throw a
            // NullReferenceException on a null dictionary.
            mAchievementIDs = new Dictionary<string, string>();
            // Fills the table during construction, so lookups made through Instance see every
            // mapping without any separate setup call.
            MapIDs();
        }

        /// <summary>
        /// Returns the same object on every access; reading it is the step that triggers the
        /// one-time construction and mapping.
        /// </summary>
        public static SCAchievementIDFetcher Instance
        {
            get
            {
                return instance;
            }
        }
       
        /// <summary>
        /// Translates an achievement key into its mapped identifier string, for example
        /// SCGameCenterHeader.kGCChefInitiate gives the string assigned to it in MapIDs.
        /// </summary>
        public string GetGameCenterAchievementID(string achievementID)
        {
            // Starts as string.Empty, so an unknown key leaves this value unchanged and it becomes
            // the result.
            string toReturn = string.Empty;
            // Dictionary.ContainsKey throws ArgumentNullException for a null key, so a null
            // achievementID ends the call with that exception instead of an empty result. Lookup
            // is ordinal and case-sensitive, because the dictionary uses the default string
            // comparer.
            if (mAchievementIDs.ContainsKey(achievementID))
            {
                // Reached only after ContainsKey succeeded, so the indexer cannot throw
                // KeyNotFoundException here.
                toReturn = mAchievementIDs[achievementID];
            }
            else
            {
            }
            if (string.IsNullOrEmpty(toReturn))
            {
            }
            // Every value stored in MapIDs is a non-empty literal, so an empty result here means
            // the key was not in the table.
            return toReturn;
        }

        /// <summary>
        /// Public and repeatable: calling it again reassigns the same values through the indexer,
        /// which replaces entries instead of throwing, so the table ends up as before.
        /// </summary>
        public void MapIDs()
        {
            // Each line stores one key/value pair. Because the indexer overwrites, two header
            // constants with equal values would leave only the later line's string, and a null
            // constant would make the indexer throw ArgumentNullException during construction.
            mAchievementIDs[SCGameCenterHeader.kGCChefInitiate]              = "CgkIj53c79QMEAIQAQ";
            mAchievementIDs[SCGameCenterHeader.kGCStarBorn]                  = "CgkIj53c79QMEAIQBQ";
            mAchievementIDs[SCGameCenterHeader.kGCGreenThumb_I]              = "CgkIj53c79QMEAIQAg";
            mAchievementIDs[SCGameCenterHeader.kGCGreenThumb_II]             = "CgkIj53c79QMEAIQAw";
            mAchievementIDs[SCGameCenterHeader.kGCGreenThumb_III]            = "CgkIj53c79QMEAIQBA";
            mAchievementIDs[SCGameCenterHeader.kGCExperiencedChef_I]         = "CgkIj53c79QMEAIQBg";
            mAchievementIDs[SCGameCenterHeader.kGCExperiencedChef_II]        = "CgkIj53c79QMEAIQBw";
            mAchievementIDs[SCGameCenterHeader.kGCExperiencedChef_III]       = "CgkIj53c79QMEAIQCA";
            mAchievementIDs[SCGameCenterHeader.kGCBlenderGuru_I]             = "CgkIj53c79QMEAIQCQ";
            mAchievementIDs[SCGameCenterHeader.kGCBlenderGuru_II]            = "CgkIj53c79QMEAIQCg";
            mAchievementIDs[SCGameCenterHeader.kGCBlenderGuru_III]           = "CgkIj53c79QMEAIQCw";
            mAchievementIDs[SCGameCenterHeader.kGCChopChop_I]                = "CgkIj53c79QMEAIQDA";
            mAchievementIDs[SCGameCenterHeader.kGCChopChop_II]               = "CgkIj53c79QMEAIQDQ";
            mAchievementIDs[SCGameCenterHeader.kGCChopChop_III]              = "CgkIj53c79QMEAIQDg";
            mAchievementIDs[SCGameCenterHeader.kGCHelloNeighbor_I]           = "CgkIj53c79QMEAIQDw";
            mAchievementIDs[SCGameCenterHeader.kGCHelloNeighbor_II]          = "CgkIj53c79QMEAIQEA";
            mAchievementIDs[SCGameCenterHeader.kGCHelloNeighbor_III]         = "CgkIj53c79QMEAIQEQ";
            mAchievementIDs[SCGameCenterHeader.kGCTheSocialButterfly_I]      = "CgkIj53c79QMEAIQEg";
            mAchievementIDs[SCGameCenterHeader.kGCTheSocialButterfly_II]     = "CgkIj53c79QMEAIQEw";
            mAchievementIDs[SCGameCenterHeader.kGCTheSocialButterfly_III]    = "CgkIj53c79QMEAIQFA";
            mAchievementIDs[SCGameCenterHeader.kGCMasterSaucier_I]           = "CgkIj53c79QMEAIQFQ";
            mAchievementIDs[SCGameCenterHeader.kGCMasterSaucier_II]          = "CgkIj53c79QMEAIQFg";
            mAchievementIDs[SCGameCenterHeader.kGCMasterSaucier_III]         = "CgkIj53c79QMEAIQFw";
            mAchievementIDs[SCGameCenterHeader.kGCPastaNoodleMaestro_I]      = "CgkIj53c79QMEAIQGA";
            mAchievementIDs[SCGameCenterHeader.kGCPastaNoodleMaestro_II]     = "CgkIj53c79QMEAIQGQ";
            mAchievementIDs[SCGameCenterHeader.kGCPastaNoodleMaestro_III]    = "CgkIj53c79QMEAIQGg";
            mAchievementIDs[SCGameCenterHeader.kGCGodOfFlavors_I]            = "CgkIj53c79QMEAIQGw";
            mAchievementIDs[SCGameCenterHeader.kGCGodOfFlavors_II]           = "CgkIj53c79QMEAIQHA";
            mAchievementIDs[SCGameCenterHeader.kGCGodOfFlavors_III]          = "CgkIj53c79QMEAIQHQ";
            mAchievementIDs[SCGameCenterHeader.kGCVivaLaTortilla_I]          = "CgkIj53c79QMEAIQHg";
            mAchievementIDs[SCGameCenterHeader.kGCVivaLaTortilla_II]         = "CgkIj53c79QMEAIQHw";
            mAchievementIDs[SCGameCenterHeader.kGCVivaLaTortilla_III]        = "CgkIj53c79QMEAIQIA";
            mAchievementIDs[SCGameCenterHeader.kGCStarOfMelodies_I]          = "CgkIj53c79QMEAIQIQ";
            mAchievementIDs[SCGameCenterHeader.kGCStarOfMelodies_II]         = "CgkIj53c79QMEAIQIg";
            mAchievementIDs[SCGameCenterHeader.kGCStarOfMelodies_III]        = "CgkIj53c79QMEAIQIw";
            // The order of lines here has no effect on lookups, since the dictionary finds entries
            // by key alone; only a repeated key would make order matter, with the last assignment
            // kept.
            mAchievementIDs[SCGameCenterHeader.kGCTrulyMexican_I]            = "CgkIj53c79QMEAIQPA";
            mAchievementIDs[SCGameCenterHeader.kGCTrulyMexican_II]           = "CgkIj53c79QMEAIQPQ";
            mAchievementIDs[SCGameCenterHeader.kGCTrulyMexican_III]          = "CgkIj53c79QMEAIQPg";
            mAchievementIDs[SCGameCenterHeader.kGCWineAndDine_I]             = "CgkIj53c79QMEAIQJA";
            mAchievementIDs[SCGameCenterHeader.kGCWineAndDine_II]            = "CgkIj53c79QMEAIQJQ";
            mAchievementIDs[SCGameCenterHeader.kGCWineAndDine_III]           = "CgkIj53c79QMEAIQJg";
            mAchievementIDs[SCGameCenterHeader.kGCCuisineAddict_I]           = "CgkIj53c79QMEAIQJw";
            mAchievementIDs[SCGameCenterHeader.kGCCuisineAddict_II]          = "CgkIj53c79QMEAIQKA";
            mAchievementIDs[SCGameCenterHeader.kGCCuisineAddict_III]         = "CgkIj53c79QMEAIQKQ";
            mAchievementIDs[SCGameCenterHeader.kGCChitChing_I]               = "CgkIj53c79QMEAIQKg";
            mAchievementIDs[SCGameCenterHeader.kGCChitChing_II]              = "CgkIj53c79QMEAIQKw";
            mAchievementIDs[SCGameCenterHeader.kGCChitChing_III]             = "CgkIj53c79QMEAIQLA";
            mAchievementIDs[SCGameCenterHeader.kGCFrenchClassique_I]         = "CgkIj53c79QMEAIQLQ";
            mAchievementIDs[SCGameCenterHeader.kGCFrenchClassique_II]        = "CgkIj53c79QMEAIQLg";
            mAchievementIDs[SCGameCenterHeader.kGCFrenchClassique_III]       = "CgkIj53c79QMEAIQLw";
            mAchievementIDs[SCGameCenterHeader.kGCGrillingAndBBQ_I]          = "CgkIj53c79QMEAIQMA";
            mAchievementIDs[SCGameCenterHeader.kGCGrillingAndBBQ_II]         = "CgkIj53c79QMEAIQMQ";
            mAchievementIDs[SCGameCenterHeader.kGCGrillingAndBBQ_III]        = "CgkIj53c79QMEAIQMg";
            mAchievementIDs[SCGameCenterHeader.kGCCucinaItalia_I]            = "CgkIj53c79QMEAIQMw";
            mAchievementIDs[SCGameCenterHeader.kGCCucinaItalia_II]           = "CgkIj53c79QMEAIQNA";
            mAchievementIDs[SCGameCenterHeader.kGCCucinaItalia_III]          = "CgkIj53c79QMEAIQNQ";
            mAchievementIDs[SCGameCenterHeader.kGCAsianDelight_I]            = "CgkIj53c79QMEAIQNg";
            mAchievementIDs[SCGameCenterHeader.kGCAsianDelight_II]           = "CgkIj53c79QMEAIQNw";
            mAchievementIDs[SCGameCenterHeader.kGCAsianDelight_III]          = "CgkIj53c79QMEAIQOA";
            mAchievementIDs[SCGameCenterHeader.kGCExquisiteDesserts_I]       = "CgkIj53c79QMEAIQOQ";
            mAchievementIDs[SCGameCenterHeader.kGCExquisiteDesserts_II]      = "CgkIj53c79QMEAIQOg";
            mAchievementIDs[SCGameCenterHeader.kGCExquisiteDesserts_III]     = "CgkIj53c79QMEAIQOw";
            // Each group of three entries follows the same pattern, with the _I, _II and _III
            // constants of one achievement family, each mapped to its own literal.
            mAchievementIDs[SCGameCenterHeader.kGCArtOfDeepFrying_I]         = "CgkIj53c79QMEAIQPw";
            mAchievementIDs[SCGameCenterHeader.kGCArtOfDeepFrying_II]        = "CgkIj53c79QMEAIQQA";
            mAchievementIDs[SCGameCenterHeader.kGCArtOfDeepFrying_III]       = "CgkIj53c79QMEAIQQQ";
            mAchievementIDs[SCGameCenterHeader.kGCMiddleEastPlatters_I]      = "CgkIj53c79QMEAIQQg";
            mAchievementIDs[SCGameCenterHeader.kGCMiddleEastPlatters_II]     = "CgkIj53c79QMEAIQQw";
            mAchievementIDs[SCGameCenterHeader.kGCMiddleEastPlatters_III]    = "CgkIj53c79QMEAIQRA";
            mAchievementIDs[SCGameCenterHeader.kGCVeggieAddict_I]            = "CgkIj53c79QMEAIQRQ";
            mAchievementIDs[SCGameCenterHeader.kGCVeggieAddict_II]           = "CgkIj53c79QMEAIQRg";
            mAchievementIDs[SCGameCenterHeader.kGCVeggieAddict_III]          = "CgkIj53c79QMEAIQRw";
            mAchievementIDs[SCGameCenterHeader.kGCMintingMoney_I]            = "CgkIj53c79QMEAIQSA";
            mAchievementIDs[SCGameCenterHeader.kGCMintingMoney_II]           = "CgkIj53c79QMEAIQSQ";
            mAchievementIDs[SCGameCenterHeader.kGCMintingMoney_III]          = "CgkIj53c79QMEAIQSg";
            mAchievementIDs[SCGameCenterHeader.kGCBBQGalore_I]               = "CgkIj53c79QMEAIQSw";
            mAchievementIDs[SCGameCenterHeader.kGCBBQGalore_II]              = "CgkIj53c79QMEAIQTA";
            mAchievementIDs[SCGameCenterHeader.kGCBBQGalore_III]             = "CgkIj53c79QMEAIQTQ";
            mAchievementIDs[SCGameCenterHeader.kGCSweetOutdoors_I]           = "CgkIj53c79QMEAIQTg";
            mAchievementIDs[SCGameCenterHeader.kGCSweetOutdoors_II]          = "CgkIj53c79QMEAIQTw";
            mAchievementIDs[SCGameCenterHeader.kGCSweetOutdoors_III]         = "CgkIj53c79QMEAIQUA";
            mAchievementIDs[SCGameCenterHeader.kGCThumbsUp_I]                = "CgkIj53c79QMEAIQUQ";
            mAchievementIDs[SCGameCenterHeader.kGCThumbsUp_II]               = "CgkIj53c79QMEAIQUg";
            mAchievementIDs[SCGameCenterHeader.kGCThumbsUp_III]              = "CgkIj53c79QMEAIQUw";
            mAchievementIDs[SCGameCenterHeader.kGCInVogue_I]                 = "CgkIj53c79QMEAIQVA";
            mAchievementIDs[SCGameCenterHeader.kGCInVogue_II]                = "CgkIj53c79QMEAIQVQ";
            mAchievementIDs[SCGameCenterHeader.kGCInVogue_III]               = "CgkIj53c79QMEAIQVg";
            mAchievementIDs[SCGameCenterHeader.kGCFastFoodDeliver_I]         = "CgkIj53c79QMEAIQVw";
            mAchievementIDs[SCGameCenterHeader.kGCFastFoodDeliver_II]        = "CgkIj53c79QMEAIQWA";
            mAchievementIDs[SCGameCenterHeader.kGCFastFoodDeliver_III]       = "CgkIj53c79QMEAIQWQ";
            mAchievementIDs[SCGameCenterHeader.kGCLendASpatula_I]            = "CgkIj53c79QMEAIQWg";
            mAchievementIDs[SCGameCenterHeader.kGCLendASpatula_II]           = "CgkIj53c79QMEAIQWw";
            mAchievementIDs[SCGameCenterHeader.kGCLendASpatula_III]          = "CgkIj53c79QMEAIQXA";
            mAchievementIDs[SCGameCenterHeader.kGCHappyHelper_I]             = "CgkIj53c79QMEAIQXQ";
            mAchievementIDs[SCGameCenterHeader.kGCHappyHelper_II]            = "CgkIj53c79QMEAIQXg";
            mAchievementIDs[SCGameCenterHeader.kGCHappyHelper_III]           = "CgkIj53c79QMEAIQXw";
            mAchievementIDs[SCGameCenterHeader.kGCEverybodyLovesMe_I]        = "CgkIj53c79QMEAIQYA";
            mAchievementIDs[SCGameCenterHeader.kGCEverybodyLovesMe_II]       = "CgkIj53c79QMEAIQYQ";
            // Last assignment: a key added to SCGameCenterHeader but left out of this method is
            // not in the table, and GetGameCenterAchievementID returns string.Empty for it.
            mAchievementIDs[SCGameCenterHeader.kGCEverybodyLovesMe_III]      = "CgkIj53c79QMEAIQYg";
            
        }

    } // end of class
}
