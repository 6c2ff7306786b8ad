/*
 * Exposes read-only getters over the shared-constants section of the game context data held in the
 * base model's Data. Most getters dereference Data.SharedConstants directly, so they should be
 * read only once IsAvailable returns true; IsPerformanceTrackingEnabled guards both levels itself.
 * Awake subscribes to game-context updates and OnDestroy unsubscribes them. Each update reruns the
 * font-downgrade check, which caches its answer in a flag that IsFontsDowngradeRequired returns.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.GameContext;

namespace Belsavel.Core.AppConstants
{
    /// <summary>
    /// Read only access to AppConstants for the shared folder
    /// </summary>
    public class SharedConstants : GameContextModel<ISharedConstants, SharedConstants>
    {
        /// <summary>
        /// Starts false. CheckIfFontsDowngradeRequired sets it to true, and nothing in this class
        /// sets it back, so once true it stays true for this instance.
        /// </summary>
        private bool _isFontsDowngradeRequired;

        public string HelpUrl
        {
            get
            {
                return Data.SharedConstants.helpUrl;
                }
            }

        public string BackgroundPrefab
        {
            get
            {
                return Data.SharedConstants.backgroundPrefab;
            }
        }

        public bool DisableBugsnag
        {
            get
            {
                return Data.SharedConstants.disableBugsnag;
            }
        }

        public string CrossPromoQuestThumbnailImagePath
        {
            get
            {
                return Data.SharedConstants.crossPromoQuestThumbnailImagePath;
            }
        }

        public List<string> FontsDowngradeLanguages
        {
            get
            {
                return Data.SharedConstants.fontsDowngradeLanguages;
            }
        }

        public bool DowngradeFontsIfMissingCharacters
        {
            get
            {
                return Data.SharedConstants.downgradeFontsIfMissingCharacters;
            }
        }

        public bool IsPerformanceTrackingEnabled
        {
            get
            {
                /*
                Data is casted from a generic type (ISharedConstants to SharedConstants) (meaning this type is embedded in a generic, and not may be available in all circumstances), causing it to be null as this script object is used in all environments.
                 */
                return Data != null && Data.SharedConstants != null && Data.SharedConstants.performanceTrackingEnabled;
            }
        }

        public bool CheckStorageCapacityForLoot
        {
            get
            {
                return Data.SharedConstants.checkStorageCapacityForLoot;
            }
        }

        public int FbInvitableFriendRefreshDelay
        {
            get
            {
                return Data.SharedConstants.fbInvitableFriendRefreshDelay;
            }
        }

        public bool FacebookInitialLoginBonusEnabled
        {
            get
            {
                return Data.SharedConstants.facebookInitialLoginBonusEnabled;
            }
        }

        public string QuestRewardIconCash 
        {
            get 
            {
                return Data.SharedConstants.questRewardIconCash;
            }
        }
        
        public string QuestRewardIconCash2 
        {
            get 
            {
                return Data.SharedConstants.questRewardIconCash2;
            }
        }
        
        public string QuestRewardIconExp 
        {
            get 
            {
                return Data.SharedConstants.questRewardIconExp;
            }
        }
        
        public string QuestRewardIconFavor 
        {
            get 
            {
                return Data.SharedConstants.questRewardIconFavor;
            }
        }
        
        public string QuestRewardIconFood 
        {
            get 
            {
                return Data.SharedConstants.questRewardIconFood;
            }
        }
        
        public string QuestRewardIconStars 
        {
            get 
            {
                return Data.SharedConstants.questRewardIconStars;
            }
        }
        
        public string QuestRewardIconEnergy
        {
            get 
            {
                return  Data.SharedConstants.questRewardIconEnergy;
            }
        }
        
        public string QuestRewardIconExpansion
        {
            get 
            {
                return  Data.SharedConstants.questRewardIconExpansion;
            }
        }

        public string InteractiveRewardIconCash
        {
            get
            {
                return Data.SharedConstants.interactiveRewardIconCash;
            }
        }

        public string InteractiveRewardIconCash2
        {
            get
            {
                return Data.SharedConstants.interactiveRewardIconCash2;
            }
        }

        public string InteractiveRewardIconExp
        {
            get
            {
                return Data.SharedConstants.interactiveRewardIconExp;
            }
        }

        public string InteractiveRewardIconFavor
        {
            get
            {
                return Data.SharedConstants.interactiveRewardIconFavor;
            }
        }

        public string AndroidPublicKey
        {
            get
            {
                return Data.SharedConstants.androidPublicKey;
            }
        }

        public string AndroidProjectId
        {
            get
            {
                return Data.SharedConstants.androidProjectId;
            }
        }

        /// <summary>
        /// A missing wrapper yields a fresh empty dictionary on each read rather than null;
        /// otherwise the wrapper's own data dictionary is returned as is.
        /// </summary>
        public Dictionary<int, int> ProratedFertilizeCostParameters 
        {
            get 
            {
                if (Data.SharedConstants.proratedFertilizeCostParameters == null)
                {
                    return new Dictionary<int, int>();
                }
                return Data.SharedConstants.proratedFertilizeCostParameters.data;
            }
        }
        
        public bool UseCurvedProratedFertilizeCost 
        {
            get 
            {
                return Data.SharedConstants.useCurvedProratedFertilizeCost;
            }
        }

        public int TimedOutLoginDelay
        {
            get
            {
                return Data.SharedConstants.timedOutLoginDelay;
            }
        }

        /// <summary>
        /// Both the Data object and its nested SharedConstants section must be present.
        /// </summary>
        public override bool IsAvailable()
        {
            return Data != null && Data.SharedConstants != null;
        }
        
        public TrackingPreferenceMessage TrackingPreference
        {
            get
            {
                return Data.SharedConstants.trackingPreference;
            }
        }

        /// <summary>
        /// Subscribing here means the downgrade flag stays false until the first game-context
        /// update arrives after Awake.
        /// </summary>
        void Awake()
        {
            GameContextController.OnGameContextUpdated += HandleGameContextUpdated;
        }

        protected override void OnDestroy ()
        {
            GameContextController.OnGameContextUpdated -= HandleGameContextUpdated;
        }

        /// <summary>
        /// The updated keys are ignored, so every context update reruns the check.
        /// </summary>
        public void HandleGameContextUpdated(Dictionary<string, object> gameContextData)
        {
            CheckIfFontsDowngradeRequired();
        }

        public bool IsFontsDowngradeRequired
        {
            get 
            {
                return _isFontsDowngradeRequired;
            }
        }

        /// <summary>
        /// Checks if fonts downgrade will be necessary but the current device.
        /// Used fonts require tier 1 devices. Should downgrade to third fonts if player is on
        /// a device of tier less than necessary and is playing is in japanese.
        /// </summary>
        private void CheckIfFontsDowngradeRequired()
        {
            // The language code is read before the availability check, so it is fetched even when
            // the constants are not loaded.
            string currentLanguage = DeviceUtils.Instance.LanguageCode;
            if (IsAvailable() && FontsDowngradeLanguages != null)
            {
                foreach(var languageDowngraded in FontsDowngradeLanguages)
                {
                    // This is a substring match rather than equality; for example, a code of
                    // "ja-JP" matches an entry of "ja". Later entries are still scanned after a
                    // match, but they can only set the flag to true again.
                    if(currentLanguage.Contains(languageDowngraded))
                    {
                        _isFontsDowngradeRequired = true;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike ProratedFertilizeCostParameters, this reads the wrapper's data with no null
        /// fallback.
        /// </summary>
        public Dictionary<string, string> QualityTieredAssets 
        {
            get 
            {
                return Data.SharedConstants.qualityTieredAssets.data;
            }
        }        

        public AssetQuality DeviceTier
        {
            get
            {
                return Data.SharedConstants.deviceTier;
            }
        }

        public int TargetFrameRate
        {
            get
            {
                return Data.SharedConstants.targetFrameRate;
            }
        }
    }
}
