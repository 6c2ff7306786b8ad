/*
 * Builds a lookup table that maps each listed System.Type to a small integer, for a protobuf-net
 * TypeModel subclass. The static constructor creates the dictionary with room for exactly the
 * entries it adds. It then calls Add once per type, giving keys 0 through 572 in sequence with no
 * gaps or repeats, so 573 types are registered. The runtime finishes this constructor before any
 * other code can touch the class, so readers never see a partly filled table. Entries are grouped
 * in this order: mapped and dictionary wrappers, list wrappers, single messages sorted by simple
 * name, a second run of lists, Belsavel.Game types, and a final run of types whose names do not
 * end in Message.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Core.Protobuf
{
    public sealed partial class BradeVexbufTypeModel : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// The runtime runs this constructor at most once per application domain and makes other
        /// threads wait until it ends. If any Add throws, the constructor fails. Every later use of
        /// BradeVexbufTypeModel then raises TypeInitializationException for the rest of the domain,
        /// so one bad entry disables the whole model rather than a single type.
        /// </summary>
        static BradeVexbufTypeModel()
        {
            // The capacity of 573 equals the number of Add calls below, so the dictionary never
            // resizes while it is filled. A capacity that is too small is not an error, because
            // Dictionary grows on its own. The number only spares reallocation.
            knownTypes = new System.Collections.Generic.Dictionary<System.Type, int>(573);
            // Add keys the table by Type, so registering the same Type twice throws
            // ArgumentException and stops the constructor. The integer values are not checked at
            // all, so two types given the same number would both be accepted silently. Keeping the
            // numbers unique therefore rests on this listing alone. A lookup returns exactly the
            // number a Type was given here.
            knownTypes.Add(typeof(Belsavel.Core.GameContext.AppStringsMessage), 0);
            // Nearly every entry spells out its namespace, so each name binds the same way
            // whatever the using directives import. Keys 0 through 16 hold messages sorted by
            // simple name, regardless of namespace, from AppStrings to
            // UserScheduledItemGrantsPerSchedule. None of these names ends in DictionaryMessage or
            // ListMessage.
            knownTypes.Add(typeof(Belsavel.CellBoard.CTAInfoMessage), 1);
            // GrantsItemForIapMessage sits in Belsavel.CurrencyShop at key 2. The notice type
            // GrantsItemForIapNoticeMessage, in Belsavel.Game.DisplayNotice, has its own key at 517.
            // They are separate Types with separate keys.
            knownTypes.Add(typeof(Belsavel.CurrencyShop.GrantsItemForIapMessage), 2);
            // ItemGrantScheduleMessage (3) and ItemGrantSchedulesMessage (4) differ only by a
            // trailing s, and both are in Belsavel.Items. A typo that adds or drops that letter on
            // one line turns it into a second Add of the other Type, and the constructor stops
            // with ArgumentException.
            knownTypes.Add(typeof(Belsavel.Items.ItemGrantScheduleMessage), 3);
            knownTypes.Add(typeof(Belsavel.Items.ItemGrantSchedulesMessage), 4);
            // The two leaderboard map types at 5 and 6 share Belsavel.Levels with
            // LevelsLeaderboardFriendMessage (276) and LevelsLeaderboardLevelMessage (277). Each
            // map and each single message is a separate Type and needs its own line.
            knownTypes.Add(typeof(Belsavel.Levels.LevelsLeaderboardFriendMapMessage), 5);
            knownTypes.Add(typeof(Belsavel.Levels.LevelsLeaderboardLevelMapMessage), 6);
            knownTypes.Add(typeof(Belsavel.Core.Initialization.PrefabPreloadMapMessage), 7);
            // The ReplayEvent entries at 8, 9 and 10 sort among themselves as LeaderboardRewards,
            // LifetimeLeague, SoloRewards. Other Belsavel.ReplayEvent types sit at 47, 90 to 93
            // and 356 to 367, so a search by one number range misses most of them.
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventLeaderboardRewardsMessage), 8);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventLifetimeLeagueMessage), 9);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventSoloRewardsMessage), 10);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.SharedQuestProgressMapMessage), 11);
            knownTypes.Add(typeof(Belsavel.Shop.StoreProductTypeToMapMessage), 12);
            knownTypes.Add(typeof(Belsavel.Core.AppConstants.TrackingPreferenceMessage), 13);
            knownTypes.Add(typeof(Belsavel.DecorationNodes.UserDefinedNodesMessage), 14);
            // UserScheduledItemGrantsMessage (15) and UserScheduledItemGrantsPerScheduleMessage
            // (16) differ only by a suffix, and the longer name sorts after the shorter one.
            // UserScheduledItemGrantPerThresholdMessage uses the singular Grant and sits far away
            // at 472.
            knownTypes.Add(typeof(Belsavel.Items.UserScheduledItemGrantsMessage), 15);
            knownTypes.Add(typeof(Belsavel.Items.UserScheduledItemGrantsPerScheduleMessage), 16);
            // Every entry from 17 through 61 is a DictionaryMessage, ordered by simple name with
            // the namespace ignored. ActiveOrders (17, Belsavel.OrderBoard) comes before
            // AppRequestInfo (18, Belsavel.Social). Putting a new wrapper at its alphabetical spot
            // means renumbering every later entry or breaking the sequence.
            knownTypes.Add(typeof(Belsavel.OrderBoard.ActiveOrdersDictionaryMessage), 17);
            knownTypes.Add(typeof(Belsavel.Social.AppRequestInfoDictionaryMessage), 18);
            // AssetMetaInfoDictionaryMessage has no namespace prefix. It is resolved by the usual
            // C# lookup, which starts in Belsavel.Core.Protobuf, then checks Belsavel.Core, then
            // Belsavel, and finally the global namespace. The same holds for the other unqualified
            // names: IntTo…, StringTo…, IntArrayMessage, LongArrayMessage, StringArrayMessage,
            // SelfDescribingProtobufMessage and Vector3Message. If a type with one of these names
            // is added to a nearer namespace, that entry silently binds to the new type.
            knownTypes.Add(typeof(AssetMetaInfoDictionaryMessage), 19);
            // BundlePacksDictionaryMessage (20) has similarly named types at 138
            // (BundlePackMessage) and 456 (UserBundlePackMessage). Nothing in the numbering links
            // a wrapper to a similarly named message, so each Type has to be looked up on its own.
            knownTypes.Add(typeof(Belsavel.BundlePacks.BundlePacksDictionaryMessage), 20);
            knownTypes.Add(typeof(Belsavel.Market.CategorySlotDictionaryMessage), 21);
            knownTypes.Add(typeof(Belsavel.CurrencyShop.CoinPackageDictionaryMessage), 22);
            knownTypes.Add(typeof(Belsavel.Crafting.CraftDictionaryMessage), 23);
            knownTypes.Add(typeof(Belsavel.EndGameBundles.EndGameBundleDictionaryMessage), 24);
            knownTypes.Add(typeof(Belsavel.Items.EntityDictionaryMessage), 25);
            // ExpansionDictionaryMessage (26) is qualified Belsavel.CellBoard, while
            // AddExpansionChangeEventMessage (112) and FertilizeExpansionChangeEventMessage (211)
            // are Belsavel.CellBoard.ChangeEvents. Namespaces this close are easy to confuse when
            // copying a line.
            knownTypes.Add(typeof(Belsavel.CellBoard.ExpansionDictionaryMessage), 26);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.FacebookFriendPlayingGameDictionaryMessage), 27);
            knownTypes.Add(typeof(Belsavel.GlobalCraftQueue.GlobalCraftQueueDictionaryMessage), 28);
            // The GlobalEventRewardTier pair at 29 and 30 differs only by V2 inside the name.
            // GlobalEventRewardsMessage (238) and GlobalEventRewardsV2Message (239) show the same
            // pattern, and each version keeps its own number.
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventRewardTierDictionaryMessage), 29);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventRewardTierV2DictionaryMessage), 30);
            // Keys 31 to 39 form the IntTo run. Only IntToCostMessageDictionaryMessage carries a
            // namespace, and the other eight names are unqualified. It still comes first because
            // Cost sorts before Double.
            knownTypes.Add(typeof(Belsavel.Currency.IntToCostMessageDictionaryMessage), 31);
            knownTypes.Add(typeof(IntToDoubleDictionaryMessage), 32);
            knownTypes.Add(typeof(IntToFloatDictionaryMessage), 33);
            // IntToIntArrayDictionaryMessage (34) precedes IntToIntDictionaryMessage (35) because
            // the sort runs over the whole name: after IntToInt, the A of Array comes before the D
            // of Dictionary. The same rule puts LongArray (36) ahead of Long (37) and StringArray
            // (38) ahead of String (39).
            knownTypes.Add(typeof(IntToIntArrayDictionaryMessage), 34);
            knownTypes.Add(typeof(IntToIntDictionaryMessage), 35);
            knownTypes.Add(typeof(IntToLongArrayDictionaryMessage), 36);
            knownTypes.Add(typeof(IntToLongDictionaryMessage), 37);
            knownTypes.Add(typeof(IntToStringArrayDictionaryMessage), 38);
            knownTypes.Add(typeof(IntToStringDictionaryMessage), 39);
            knownTypes.Add(typeof(Belsavel.Items.ItemDictionaryMessage), 40);
            // ItemDictionaryMessage (40, Belsavel.Items) and ItemLootDictionaryMessage (41,
            // Belsavel.Loot) are neighbours only because their simple names sort together. Other
            // Belsavel.Loot types sit at 83 to 85, 99, 128, 253, 292 to 295 and 467.
            knownTypes.Add(typeof(Belsavel.Loot.ItemLootDictionaryMessage), 41);
            // This is the only KingOfTheHill entry in the dictionary run. The rest of that group
            // sits at 77 to 79 and 260 to 271, under three different qualifiers.
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillLeaderboardRewardDictionaryMessage), 42);
            knownTypes.Add(typeof(Belsavel.Levels.LevelDataDictionaryMessage), 43);
            knownTypes.Add(typeof(Belsavel.Levels.LevelProgressDictionaryMessage), 44);
            knownTypes.Add(typeof(Belsavel.Energy.OutOfEnergyPromotionDictionaryMessage), 45);
            // QuestDictionaryMessage (46) and QuestListMessage (89) are two different
            // Belsavel.Core.GameContext wrappers. As with every pair in the table, the dictionary
            // and list forms have different keys.
            knownTypes.Add(typeof(Belsavel.Core.GameContext.QuestDictionaryMessage), 46);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventRewardTierDictionaryMessage), 47);
            // The two RewardedVideoAds dictionaries at 48 and 49 differ only in Placement versus
            // SequenceId in the middle of long names, and Placement sorts first. The similarly
            // named RewardedVideoAdsRewardPlacementToSequenceMessage is at 374.
            knownTypes.Add(typeof(Belsavel.RewardedVideoAds.RewardedVideoAdsRewardPlacementToSequenceDictionaryMessage), 48);
            knownTypes.Add(typeof(Belsavel.RewardedVideoAds.RewardedVideoAdsRewardSequenceIdToSequenceDictionaryMessage), 49);
            knownTypes.Add(typeof(Belsavel.UserStat.SharedUserStatDictionaryMessage), 50);
            // Keys 51 to 54 are the unqualified StringTo dictionaries, sorted Bool, Float, Int,
            // String. These four are the only StringTo entries, so the IntTo array variants at 34,
            // 36 and 38 have no StringTo match.
            knownTypes.Add(typeof(StringToBoolDictionaryMessage), 51);
            knownTypes.Add(typeof(StringToFloatDictionaryMessage), 52);
            knownTypes.Add(typeof(StringToIntDictionaryMessage), 53);
            knownTypes.Add(typeof(StringToStringDictionaryMessage), 54);
            // The User…DictionaryMessage entries at 55 to 61 follow the same simple-name sort.
            // UserActiveOrdersPerBoard comes first because Ac sorts before Ex, Gl, It, Re, St and
            // Tu.
            knownTypes.Add(typeof(Belsavel.OrderBoard.UserActiveOrdersPerBoardDictionaryMessage), 55);
            knownTypes.Add(typeof(Belsavel.CellBoard.UserExpansionDictionaryMessage), 56);
            knownTypes.Add(typeof(Belsavel.GlobalCraftQueue.UserGlobalCraftQueueDictionaryMessage), 57);
            knownTypes.Add(typeof(Belsavel.CellBoard.UserItemDictionaryMessage), 58);
            knownTypes.Add(typeof(Belsavel.RewardedVideoAds.UserRewardedVideoAdsRewardSequenceDictionaryMessage), 59);
            knownTypes.Add(typeof(Belsavel.UserStat.UserStatSubkeyDictionaryMessage), 60);
            knownTypes.Add(typeof(Belsavel.Tutorials.UserTutorialProgressDictionaryMessage), 61);
            // Every entry from 62 through 100 is a ListMessage, sorted by simple name across
            // namespaces. More list types appear at 483 to 490, so a search for all list wrappers
            // must cover both ranges.
            knownTypes.Add(typeof(Belsavel.Items.BoostSalePackageListMessage), 62);
            knownTypes.Add(typeof(Belsavel.Items.CellBoardItemListMessage), 63);
            // CellCraftQueueListMessage (64) is qualified Belsavel.CellBoard, while
            // CellBoardItemListMessage (63) is Belsavel.Items. A similar prefix does not mean a
            // shared namespace, so each qualifier has to be copied as written.
            knownTypes.Add(typeof(Belsavel.CellBoard.CellCraftQueueListMessage), 64);
            knownTypes.Add(typeof(Belsavel.DecorationNodes.DecorationNodeListMessage), 65);
            knownTypes.Add(typeof(Belsavel.DecorationNodes.DecorationNodeTypeListMessage), 66);
            knownTypes.Add(typeof(Belsavel.UI.DisplayInfoHelpListMessage), 67);
            // GameCurrencyExchangeRateListMessage (68) sorts before GameCurrencyListMessage (69)
            // because E comes before L after the shared prefix. The similarly named single
            // messages sit at 219 and 220.
            knownTypes.Add(typeof(Belsavel.Currency.GameCurrencyExchangeRateListMessage), 68);
            knownTypes.Add(typeof(Belsavel.Currency.GameCurrencyListMessage), 69);
            // The Gate lists at 70 and 71 share Belsavel.Gate with the messages at 222 to 224.
            // PassGateChangeEventMessage (318) and ReachGateChangeEventMessage (351) come from
            // Belsavel.Core.ChangeEvents instead.
            knownTypes.Add(typeof(Belsavel.Gate.GateListMessage), 70);
            knownTypes.Add(typeof(Belsavel.Gate.GateProgressListMessage), 71);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventLeaderboardTeamListMessage), 72);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventLeaderboardUserListMessage), 73);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventProgressListMessage), 74);
            // Searching the table for ItemList finds three distinct Types: ItemListMessage here,
            // CellBoardItemListMessage (63) and Belsavel.Game.Items.AppItemListMessage (108).
            knownTypes.Add(typeof(Belsavel.Items.ItemListMessage), 75);
            knownTypes.Add(typeof(Belsavel.Items.ItemQuantityListMessage), 76);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillBracketListMessage), 77);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillEventProgressListMessage), 78);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillLeaderboardUserListMessage), 79);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.LimitedTimeEventListMessage), 80);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.LimitedTimeEventProgressListMessage), 81);
            knownTypes.Add(typeof(Belsavel.LimitedTimeSpaces.LimitedTimeSpaceListMessage), 82);
            // The Loot lists at 83 to 85 sort Drop, Entry, Pool. LootEntryMessage (294) and
            // LootPoolMessage (295) follow that order later on. LootDrop appears in single form
            // only as BaseLootDropMessage (128) and the two …RewardMessage types at 292 and 293.
            knownTypes.Add(typeof(Belsavel.Loot.LootDropListMessage), 83);
            knownTypes.Add(typeof(Belsavel.Loot.LootEntryListMessage), 84);
            knownTypes.Add(typeof(Belsavel.Loot.LootPoolListMessage), 85);
            knownTypes.Add(typeof(Belsavel.Membership.MembershipPackageListMessage), 86);
            knownTypes.Add(typeof(Belsavel.Payouts.PayoutPoolListMessage), 87);
            knownTypes.Add(typeof(Belsavel.Puzzle.PuzzleItemRewardListMessage), 88);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.QuestListMessage), 89);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventDisplayInfoHelpListMessage), 90);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventLeaderboardUserListMessage), 91);
            // Keys 90 to 93 keep the ReplayEvent lists in simple-name order.
            // ReplayEventListMessage is third because, after ReplayEventL, the e of Leaderboard
            // sorts before the i of List.
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventListMessage), 92);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventProgressListMessage), 93);
            knownTypes.Add(typeof(Belsavel.RewardGroupBundles.RewardGroupBundleListMessage), 94);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialListMessage), 95);
            knownTypes.Add(typeof(Belsavel.BundlePacks.UserBundlePackOfferCountListMessage), 96);
            knownTypes.Add(typeof(Belsavel.Currency.UserGameCurrencyCapListMessage), 97);
            // UserGameCurrencyListMessage (98) sorts after UserGameCurrencyCapListMessage (97)
            // because the C of Cap precedes the L of List. The only single User…Currency type
            // registered is UserGameCurrencyCapMessage at 462.
            knownTypes.Add(typeof(Belsavel.Currency.UserGameCurrencyListMessage), 98);
            knownTypes.Add(typeof(Belsavel.Loot.UserLootTrackingListMessage), 99);
            knownTypes.Add(typeof(Belsavel.Membership.UserMembershipListMessage), 100);
            // Keys 101 through 109 cover types from Belsavel.Game and its sub-namespaces. These are
            // wrapper types kept ahead of the alphabetical run that starts at 110.
            knownTypes.Add(typeof(Belsavel.Game.AppLevelDataEndGameBundleCriterionMessage), 101);
            // AppLevelDataEndGameBundlesMessage (102) sits next to the …CriterionMessage at 101,
            // while the …CriteriaMessage is at 494. Criterion and Criteria differ by two letters.
            // Swapping one for the other on a single line registers the same Type twice and stops
            // the constructor.
            knownTypes.Add(typeof(Belsavel.Game.AppLevelDataEndGameBundlesMessage), 102);
            knownTypes.Add(typeof(Belsavel.Game.GlassDescriptorToIntDictionaryMessage), 103);
            knownTypes.Add(typeof(Belsavel.Game.RecipeAmountToIntDictionaryMessage), 104);
            // TileAttributeDictionaryMessage shares Belsavel.Game with TileAttributeMessage (526),
            // yet the two are 421 keys apart. Each must be found by its exact Type.
            knownTypes.Add(typeof(Belsavel.Game.TileAttributeDictionaryMessage), 105);
            knownTypes.Add(typeof(Belsavel.Game.TutorialDictionaryMessage), 106);
            knownTypes.Add(typeof(Belsavel.Game.WorldMapVignetteDictionaryMessage), 107);
            knownTypes.Add(typeof(Belsavel.Game.Items.AppItemListMessage), 108);
            knownTypes.Add(typeof(Belsavel.Game.LimitedTimeEvents.AppLimitedTimeEventListMessage), 109);
            // Key 110 opens the main run of single messages, which continues to WorldEventMessage
            // at 482. AcceptRequestChangeEventMessage from Belsavel.Social.ChangeEvents is first,
            // followed by four Add… events from two other namespaces.
            knownTypes.Add(typeof(Belsavel.Social.ChangeEvents.AcceptRequestChangeEventMessage), 110);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.AddCellChangeEventMessage), 111);
            knownTypes.Add(typeof(Belsavel.CellBoard.ChangeEvents.AddExpansionChangeEventMessage), 112);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.AddExperienceChangeEventMessage), 113);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.AddWallDecoChangeEventMessage), 114);
            // The Belsavel.Shop transaction types spread through the run by first letter:
            // AmazonMarketTransactionMessage (115), AppleStoreTransactionMessage (118),
            // CachedTransactionMessage (146), GooglePlayTransactionMessage (240) and
            // StoreTransactionResponseMessage (425).
            knownTypes.Add(typeof(Belsavel.Shop.AmazonMarketTransactionMessage), 115);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.AnnouncementNoticeMessage), 116);
            knownTypes.Add(typeof(Belsavel.Core.Initialization.AppConfigFieldsMessage), 117);
            knownTypes.Add(typeof(Belsavel.Shop.AppleStoreTransactionMessage), 118);
            knownTypes.Add(typeof(Belsavel.Core.API.ApplyChangesMessage), 119);
            // ApplyChangesMessage (119) precedes AppRequestHistoryMessage (120), so the sort
            // ignores case: compared without case, l comes before r, while an ordinal comparison
            // would put the capital R first. FBLoginNoticeMessage (206) after
            // FacebookUserInfoMessage (205) follows the same rule.
            knownTypes.Add(typeof(Belsavel.Social.AppRequestHistoryMessage), 120);
            knownTypes.Add(typeof(Belsavel.Social.AppRequestInfoGroupMessage), 121);
            knownTypes.Add(typeof(Belsavel.Social.AppRequestInfoMessage), 122);
            knownTypes.Add(typeof(Belsavel.Social.AppRequestLimitMessage), 123);
            knownTypes.Add(typeof(Belsavel.Social.AppRequestUserInfoMessage), 124);
            knownTypes.Add(typeof(Belsavel.Core.AppVersionsMessage), 125);
            knownTypes.Add(typeof(Belsavel.Core.AssetLODDeviceTierCacheMessage), 126);
            // Belsavel.Core.AssetMetaInfoMessage is registered here as its own type. It is distinct
            // from the unqualified AssetMetaInfoDictionaryMessage at key 19. Each dictionary
            // wrapper and its element type need separate entries.
            knownTypes.Add(typeof(Belsavel.Core.AssetMetaInfoMessage), 127);
            // A Dictionary keyed by Type matches only the exact Type used as key. Whatever types
            // relate to BaseLootDropMessage, each needs its own entry, and a lookup with a
            // different Type never falls back to this one.
            knownTypes.Add(typeof(Belsavel.Loot.BaseLootDropMessage), 128);
            // BoardItemSummariesMessage (129) and BoardItemSummaryMessage (130) differ only in the
            // ending ies versus y. Editing one into the other creates a repeated Type.
            knownTypes.Add(typeof(Belsavel.Items.BoardItemSummariesMessage), 129);
            knownTypes.Add(typeof(Belsavel.Items.BoardItemSummaryMessage), 130);
            knownTypes.Add(typeof(Belsavel.CellBoard.BoardMessage), 131);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.BoostLimitedTimeSaleTriggeredChangeEventMessage), 132);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.BoostPackagePurchasedChangeEventMessage), 133);
            knownTypes.Add(typeof(Belsavel.Items.BoostSalePackageMessage), 134);
            // The BundlePack entries at 135 to 140 are Belsavel.BundlePacks, except
            // BundlePackNoticeMessage at 139. That one comes from Belsavel.DisplayNotice but sorts
            // inside the group by its simple name.
            knownTypes.Add(typeof(Belsavel.BundlePacks.BundlePackContentMessage), 135);
            knownTypes.Add(typeof(Belsavel.BundlePacks.BundlePackCriteriaMessage), 136);
            knownTypes.Add(typeof(Belsavel.BundlePacks.BundlePackDisplayInfoMessage), 137);
            knownTypes.Add(typeof(Belsavel.BundlePacks.BundlePackMessage), 138);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.BundlePackNoticeMessage), 139);
            knownTypes.Add(typeof(Belsavel.BundlePacks.BundlePacksInfoMessage), 140);
            // Keys 141 to 144 are Buy… change events from Belsavel.Core.ChangeEvents.
            // BuyWorldEventResourceChangeEventMessage at 145 ends the Buy group but is qualified
            // Belsavel.WorldEvent.ChangeEvents.
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.BuyAllConstructablePartsChangeEventMessage), 141);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.BuyAllItemsChangeEventMessage), 142);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.BuyAndStoreItemChangeEventMessage), 143);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.BuyItemChangeEventMessage), 144);
            knownTypes.Add(typeof(Belsavel.WorldEvent.ChangeEvents.BuyWorldEventResourceChangeEventMessage), 145);
            knownTypes.Add(typeof(Belsavel.Shop.CachedTransactionMessage), 146);
            knownTypes.Add(typeof(Belsavel.Core.API.CallResultMessage), 147);
            knownTypes.Add(typeof(Belsavel.Market.CategorySlotMessage), 148);
            knownTypes.Add(typeof(Belsavel.Market.CategorySubcategoryPairMessage), 149);
            knownTypes.Add(typeof(Belsavel.Items.CellBoardItemMessage), 150);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.CellChangeEventMessage), 151);
            knownTypes.Add(typeof(Belsavel.CellBoard.CellCraftQueueMessage), 152);
            knownTypes.Add(typeof(Belsavel.CellBoard.CellMessage), 153);
            // ChangeEventMessageList places List after Message, so its name does not end in
            // Message. It sorts straight after ChangeEventMessage (154) because it extends that
            // name.
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.ChangeEventMessage), 154);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.ChangeEventMessageList), 155);
            knownTypes.Add(typeof(Belsavel.CellBoard.CitizenMessage), 156);
            knownTypes.Add(typeof(Belsavel.Core.CleanClientAssetBundleCacheCacheMessage), 157);
            // CoinPackageMessage, CoinPackageDictionaryMessage (22) and GrantsItemForIapMessage
            // (2) are the only three Belsavel.CurrencyShop entries.
            knownTypes.Add(typeof(Belsavel.CurrencyShop.CoinPackageMessage), 158);
            knownTypes.Add(typeof(Belsavel.Social.ChangeEvents.CollectAndResendGiftChangeEventMessage), 159);
            // CollectEventCompletedRewardsMessage (160) and the …ResponseMessage at 161 are
            // adjacent because adding Response keeps the longer name right after the shorter one.
            // LoginMessage and LoginResponseMessage at 287 and 288 follow the same pattern.
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.CollectEventCompletedRewardsMessage), 160);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.CollectEventCompletedRewardsResponseMessage), 161);
            knownTypes.Add(typeof(Belsavel.Core.API.CollectMembershipMessage), 162);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.CompleteExpiredQuestChangeEventMessage), 163);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.ConnectionErrorChangeEventMessage), 164);
            knownTypes.Add(typeof(Belsavel.Core.ContentPackagesMessage), 165);
            knownTypes.Add(typeof(Belsavel.Currency.CostMessage), 166);
            knownTypes.Add(typeof(Belsavel.Crafting.CraftMessage), 167);
            knownTypes.Add(typeof(Belsavel.Crafting.CraftPartMessage), 168);
            knownTypes.Add(typeof(Belsavel.Crafting.CraftProductMessage), 169);
            // CriteriaAndMessage, CriteriaOrMessage and CriterionMessage (170 to 172) are
            // Belsavel.Core types. They are distinct from QuestCriterionMessage (347) and from the
            // Belsavel.Game …Criteria and …Criterion types at 494 and 101.
            knownTypes.Add(typeof(Belsavel.Core.CriteriaAndMessage), 170);
            knownTypes.Add(typeof(Belsavel.Core.CriteriaOrMessage), 171);
            knownTypes.Add(typeof(Belsavel.Core.CriterionMessage), 172);
            knownTypes.Add(typeof(Belsavel.CurrencyGroupBundles.CurrencyGroupBundleDataMessage), 173);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.DailyBonusNoticeMessage), 174);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.DebugCurrencyChangeEventMessage), 175);
            knownTypes.Add(typeof(Belsavel.Core.API.DebugForceSDVUpdateMessage), 176);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.DebugSetUserLevelChangeEventMessage), 177);
            // DecorationNodeTypeEntryMessage (179) sorts before DecorationNodeTypeMessage (180)
            // because E precedes M. This is the same whole-name rule as in the IntTo run.
            knownTypes.Add(typeof(Belsavel.DecorationNodes.DecorationNodeMessage), 178);
            knownTypes.Add(typeof(Belsavel.DecorationNodes.DecorationNodeTypeEntryMessage), 179);
            knownTypes.Add(typeof(Belsavel.DecorationNodes.DecorationNodeTypeMessage), 180);
            // The global:: prefix makes the compiler look up DetailsViewMessage in the global
            // namespace only. This file lives in Belsavel.Core.Protobuf. Without the prefix, a
            // same-named type or namespace in Belsavel.Core.Protobuf, Belsavel.Core or Belsavel would be
            // found first and bound instead. The same applies to the other global:: entries:
            // ExpirationViewMessage, IllustrationViewMessage, IntroViewMessage,
            // QuestRewardsMessage and RewardViewMessage.
            knownTypes.Add(typeof(global::DetailsViewMessage), 181);
            // The neighbours at 182 and 183 come from Belsavel.Core.ChangeEvents and
            // Belsavel.PerformanceTracking.ChangeEvents. The second namespace also holds
            // DownloadSampleMessage (187), FPSSampleMessage (214), LoadTimeEventMessage (284),
            // PerformanceDiagnosticsMessage (321), PerformanceTrackingChangeEventMessage (325) and
            // StallSampleMessage (417).
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.DevicePerformanceStatsChangeEventMessage), 182);
            knownTypes.Add(typeof(Belsavel.PerformanceTracking.ChangeEvents.DialogShowTimeMessage), 183);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.DiscardStoredItemChangeEventMessage), 184);
            // DisplayNoticeMessage (185) and DisplayNoticesMessage (186) differ by one letter.
            // Notice types are spread over several DisplayNotice namespaces: under Belsavel,
            // Belsavel.Game, Belsavel.Puzzle, Belsavel.ReactExperience, the KingOfTheHill group
            // and the Game GlobalEvents group. Check the qualifier of each one.
            knownTypes.Add(typeof(Belsavel.DisplayNotice.DisplayNoticeMessage), 185);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.DisplayNoticesMessage), 186);
            knownTypes.Add(typeof(Belsavel.PerformanceTracking.ChangeEvents.DownloadSampleMessage), 187);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.DynamicItemNoticeMessage), 188);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.DynamicNoticeGiftChangeEventMessage), 189);
            knownTypes.Add(typeof(Belsavel.Core.EditUsernameMessage), 190);
            knownTypes.Add(typeof(Belsavel.EndGameBundles.EndGameBundleInfoMessage), 191);
            // EnqueueCellCraftQueueSlotChangeEventMessage is qualified Belsavel.CellBoard, and
            // EnqueueGlobalCraftChangeEventMessage (193) is qualified Belsavel.GlobalCraftQueue. A
            // ChangeEvent suffix does not imply a ChangeEvents namespace.
            knownTypes.Add(typeof(Belsavel.CellBoard.EnqueueCellCraftQueueSlotChangeEventMessage), 192);
            knownTypes.Add(typeof(Belsavel.GlobalCraftQueue.EnqueueGlobalCraftChangeEventMessage), 193);
            knownTypes.Add(typeof(Belsavel.Items.EntityMessage), 194);
            knownTypes.Add(typeof(Belsavel.Core.API.ErrorMessage), 195);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.EventStateFinishedChangeEventMessage), 196);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.EventTaskFinishedChangeEventMessage), 197);
            knownTypes.Add(typeof(Belsavel.CellBoard.ExpansionMessage), 198);
            knownTypes.Add(typeof(global::ExpirationViewMessage), 199);
            // The Facebook entries at 200 to 205 come from four qualifiers:
            // Belsavel.Core.GameContext, Belsavel.Core.API, Belsavel.Core.SocialSignOn and
            // Belsavel.Social.
            knownTypes.Add(typeof(Belsavel.Core.GameContext.FacebookFriendPlayingGameMessage), 200);
            knownTypes.Add(typeof(Belsavel.Core.API.FacebookLoginMessage), 201);
            knownTypes.Add(typeof(Belsavel.Core.API.FacebookLogoutMessage), 202);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.FacebookSignInParametersMessage), 203);
            knownTypes.Add(typeof(Belsavel.Core.API.FacebookUpdateGameFriendsMessage), 204);
            knownTypes.Add(typeof(Belsavel.Social.FacebookUserInfoMessage), 205);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.FBLoginNoticeMessage), 206);
            // FBXData and ProtoProcessedSkinnedFBXData (338) come from Belsavel.Core.Editor but are
            // registered in this same table as the runtime message types. That Editor namespace
            // must be reachable at compile time in any build that compiles this file, or the
            // constructor will not compile.
            knownTypes.Add(typeof(Belsavel.Core.Editor.FBXData), 207);
            // The Fertilize… events at 208 to 212 come from four qualifiers. They sit together
            // only because their simple names order them Building, CellCraftQueueSlot, Craft,
            // Expansion, GlobalCraft.
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.FertilizeBuildingChangeEventMessage), 208);
            knownTypes.Add(typeof(Belsavel.CellBoard.FertilizeCellCraftQueueSlotChangeEventMessage), 209);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.FertilizeCraftChangeEventMessage), 210);
            knownTypes.Add(typeof(Belsavel.CellBoard.ChangeEvents.FertilizeExpansionChangeEventMessage), 211);
            knownTypes.Add(typeof(Belsavel.GlobalCraftQueue.FertilizeGlobalCraftChangeEventMessage), 212);
            knownTypes.Add(typeof(Belsavel.Social.ForeignUserInfoMessage), 213);
            knownTypes.Add(typeof(Belsavel.PerformanceTracking.ChangeEvents.FPSSampleMessage), 214);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.GameContextMessage), 215);
            // GameCurrencyAmountGroupMessage (216) precedes GameCurrencyAmountMessage (217)
            // because G precedes M. For the same reason the change event at 218 (C) precedes
            // GameCurrencyExchangeRateMessage at 219 (M), even though they come from different
            // namespaces.
            knownTypes.Add(typeof(Belsavel.Currency.GameCurrencyAmountGroupMessage), 216);
            knownTypes.Add(typeof(Belsavel.Currency.GameCurrencyAmountMessage), 217);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.GameCurrencyExchangeRateChangeEventMessage), 218);
            knownTypes.Add(typeof(Belsavel.Currency.GameCurrencyExchangeRateMessage), 219);
            knownTypes.Add(typeof(Belsavel.Currency.GameCurrencyMessage), 220);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.GameSettingsMessage), 221);
            knownTypes.Add(typeof(Belsavel.Gate.GateMessage), 222);
            knownTypes.Add(typeof(Belsavel.Gate.GatePassOptionsMessage), 223);
            knownTypes.Add(typeof(Belsavel.Gate.GateProgressMessage), 224);
            // The Get… request types at 225 to 228 are all Belsavel.Core.API.
            // GetInstalledBinaryListMessage (485), also Core.API, sits in the later list run
            // instead.
            knownTypes.Add(typeof(Belsavel.Core.API.GetGroupDataMessage), 225);
            knownTypes.Add(typeof(Belsavel.Core.API.GetLeaderboardMessage), 226);
            knownTypes.Add(typeof(Belsavel.Core.API.GetNewsMessage), 227);
            knownTypes.Add(typeof(Belsavel.Core.API.GetReplayEventLeaderboardMessage), 228);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.GiftMessage), 229);
            knownTypes.Add(typeof(Belsavel.GlobalCraftQueue.GlobalCraftQueueMessage), 230);
            // GlobalEventClientLevelBeatenCountMessage is qualified Belsavel.Core, not
            // Belsavel.LimitedTimeEvents.GlobalEvents like the entries at 232 to 239 that follow
            // it. Grouping by name prefix would file it with the wrong namespace.
            knownTypes.Add(typeof(Belsavel.Core.GlobalEventClientLevelBeatenCountMessage), 231);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventGetLeaderboardMessage), 232);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventLeaderboardMessage), 233);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventLeaderboardTeamMessage), 234);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventLeaderboardUserMessage), 235);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventMessage), 236);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventProgressMessage), 237);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventRewardsMessage), 238);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.GlobalEvents.GlobalEventRewardsV2Message), 239);
            knownTypes.Add(typeof(Belsavel.Shop.GooglePlayTransactionMessage), 240);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.GrantRewardedVideoAdsRewardChangeEventMessage), 241);
            knownTypes.Add(typeof(Belsavel.Items.ChangeEvents.GrantScheduledItemChangeEventMessage), 242);
            knownTypes.Add(typeof(Belsavel.CellBoard.GroundBlockMessage), 243);
            knownTypes.Add(typeof(Belsavel.CellBoard.GroundMessage), 244);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.HarvestCraftChangeEventMessage), 245);
            knownTypes.Add(typeof(Belsavel.Social.ChangeEvents.IgnoreRequestChangeEventMessage), 246);
            knownTypes.Add(typeof(global::IllustrationViewMessage), 247);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.InfiniteEnergyChangeEventMessage), 248);
            // IntArrayMessage is a separate Type from IntToIntArrayDictionaryMessage (34). The
            // unqualified LongArrayMessage (290) and StringArrayMessage (427) are likewise placed
            // in this run by simple name.
            knownTypes.Add(typeof(IntArrayMessage), 249);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.InterstitialAdsSeenChangeEventMessage), 250);
            knownTypes.Add(typeof(global::IntroViewMessage), 251);
            knownTypes.Add(typeof(Belsavel.Items.ItemGrantsAtThresholdMessage), 252);
            knownTypes.Add(typeof(Belsavel.Loot.ItemLootMessage), 253);
            knownTypes.Add(typeof(Belsavel.Items.ItemMessage), 254);
            knownTypes.Add(typeof(Belsavel.Items.ItemPartMessage), 255);
            knownTypes.Add(typeof(Belsavel.Items.ItemQuantityMessage), 256);
            // ItemRequirementComponentMessage (257, Belsavel.EntityComponentSystem) precedes
            // ItemRequirementMessage (258, Belsavel.Core) because the C of Component sorts before
            // M.
            knownTypes.Add(typeof(Belsavel.EntityComponentSystem.ItemRequirementComponentMessage), 257);
            knownTypes.Add(typeof(Belsavel.Core.ItemRequirementMessage), 258);
            knownTypes.Add(typeof(Belsavel.Items.ItemSummariesMessage), 259);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillBracketMessage), 260);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillDethronementChangeEventMessage), 261);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.DisplayNotice.KingOfTheHillDethronementNoticeMessage), 262);
            // KingOfTheHillDethronementPollMessage is qualified Belsavel.Core.API, unlike its
            // KingOfTheHill neighbours, so this group cannot be collected by namespace alone.
            knownTypes.Add(typeof(Belsavel.Core.API.KingOfTheHillDethronementPollMessage), 263);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillEnthronementMessage), 264);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.DisplayNotice.KingOfTheHillEventEndRewardNoticeMessage), 265);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.DisplayNotice.KingOfTheHillEventEndRewardWithImagesNoticeMessage), 266);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillEventProgressMessage), 267);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillGetPotentialBracketMessage), 268);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillLeaderboardMessage), 269);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillLeaderboardUserMessage), 270);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.KingOfTheHill.KingOfTheHillMatchmakeUserMessage), 271);
            // The Level… entries at 272 to 275 interleave three qualifiers by name:
            // Belsavel.Levels, Belsavel.Puzzle for LevelResourceAmountMessage, and Belsavel.Core
            // for LevelScheduleMessage.
            knownTypes.Add(typeof(Belsavel.Levels.LevelDataMessage), 272);
            knownTypes.Add(typeof(Belsavel.Levels.LevelProgressMessage), 273);
            knownTypes.Add(typeof(Belsavel.Puzzle.LevelResourceAmountMessage), 274);
            knownTypes.Add(typeof(Belsavel.Core.LevelScheduleMessage), 275);
            knownTypes.Add(typeof(Belsavel.Levels.LevelsLeaderboardFriendMessage), 276);
            knownTypes.Add(typeof(Belsavel.Levels.LevelsLeaderboardLevelMessage), 277);
            knownTypes.Add(typeof(Belsavel.Levels.LevelsLeaderboardMessage), 278);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.LimitedTimeEventMessage), 279);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.LimitedTimeEventProgressMessage), 280);
            knownTypes.Add(typeof(Belsavel.LimitedTimeEvents.LimitedTimeEventTaskMessage), 281);
            knownTypes.Add(typeof(Belsavel.LimitedTimeSpaces.LimitedTimeSpaceMessage), 282);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.LiveReplayKitChangeEventMessage), 283);
            knownTypes.Add(typeof(Belsavel.PerformanceTracking.ChangeEvents.LoadTimeEventMessage), 284);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.LocalNotificationsCanceledChangeEventMessage), 285);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.LocalNotificationsScheduledChangeEventMessage), 286);
            knownTypes.Add(typeof(Belsavel.Core.API.LoginMessage), 287);
            knownTypes.Add(typeof(Belsavel.Core.API.LoginResponseMessage), 288);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.LoginSuccessChangeEventMessage), 289);
            knownTypes.Add(typeof(LongArrayMessage), 290);
            // LootChangeEventMessage (291) is qualified Belsavel.Core.ChangeEvents, not
            // Belsavel.Loot, even though by name it heads the Loot… group that follows.
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.LootChangeEventMessage), 291);
            knownTypes.Add(typeof(Belsavel.Loot.LootDropItemRewardMessage), 292);
            knownTypes.Add(typeof(Belsavel.Loot.LootDropKeyRewardMessage), 293);
            knownTypes.Add(typeof(Belsavel.Loot.LootEntryMessage), 294);
            knownTypes.Add(typeof(Belsavel.Loot.LootPoolMessage), 295);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.MandatoryNoticeMessage), 296);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.MembershipExpiredDisplayNoticeMessage), 297);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.MembershipMessageDisplayNoticeMessage), 298);
            knownTypes.Add(typeof(Belsavel.Membership.MembershipPackageMessage), 299);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.MoveCellChangeEventMessage), 300);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.MoveWallDecoChangeEventMessage), 301);
            knownTypes.Add(typeof(Belsavel.MysteryBox.MysteryBoxDataMessage), 302);
            knownTypes.Add(typeof(Belsavel.MysteryBox.MysteryBoxUserDataMessage), 303);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.NewsMessage), 304);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.NotificationSettingsChangeEventMessage), 305);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.NotificationSettingsMessage), 306);
            // Three qualifiers share this stretch: Belsavel.OrderBoard.ChangeEvents for 307 to
            // 311, Belsavel.Core.API for OrderBoardUpdateTicketsMessage (312), and
            // Belsavel.OrderBoard for 313 to 315.
            knownTypes.Add(typeof(Belsavel.OrderBoard.ChangeEvents.OrderBoardAddQuantityChangeEventMessage), 307);
            knownTypes.Add(typeof(Belsavel.OrderBoard.ChangeEvents.OrderBoardAddSlotChangeEventMessage), 308);
            knownTypes.Add(typeof(Belsavel.OrderBoard.ChangeEvents.OrderBoardCompleteOrderChangeEventMessage), 309);
            knownTypes.Add(typeof(Belsavel.OrderBoard.ChangeEvents.OrderBoardCompletePartialOrderChangeEventMessage), 310);
            knownTypes.Add(typeof(Belsavel.OrderBoard.ChangeEvents.OrderBoardDiscardTicketChangeEventMessage), 311);
            knownTypes.Add(typeof(Belsavel.Core.API.OrderBoardUpdateTicketsMessage), 312);
            knownTypes.Add(typeof(Belsavel.OrderBoard.OrderDiscardComponentMessage), 313);
            knownTypes.Add(typeof(Belsavel.OrderBoard.OrderItemRewardsComponentMessage), 314);
            knownTypes.Add(typeof(Belsavel.OrderBoard.OrderMessage), 315);
            knownTypes.Add(typeof(Belsavel.Energy.OutOfEnergyPromotionMessage), 316);
            knownTypes.Add(typeof(Belsavel.Core.PackageMessage), 317);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.PassGateChangeEventMessage), 318);
            knownTypes.Add(typeof(Belsavel.Payouts.PayoutMessage), 319);
            knownTypes.Add(typeof(Belsavel.Payouts.PayoutPoolMessage), 320);
            knownTypes.Add(typeof(Belsavel.PerformanceTracking.ChangeEvents.PerformanceDiagnosticsMessage), 321);
            // The Belsavel.Test types at 322 through 324 are part of the same key space. Removing
            // them would leave gaps in the numbering and a capacity that no longer matches the
            // count, unless the keys after them are renumbered. Renumbering those keys changes the
            // mapping for every later type.
            knownTypes.Add(typeof(Belsavel.Test.PerformanceTestMessage), 322);
            // ObjectLoggerResultsMessage at 324 breaks the name order, since by name it would fall
            // just before the OrderBoard entries at 307. Only the number given to a Type matters
            // for a lookup, not where its Add call stands.
            knownTypes.Add(typeof(Belsavel.Test.PerformanceTestResultsMessage), 323);
            knownTypes.Add(typeof(Belsavel.Test.ObjectLoggerResultsMessage), 324);
            knownTypes.Add(typeof(Belsavel.PerformanceTracking.ChangeEvents.PerformanceTrackingChangeEventMessage), 325);
            // These two Belsavel.Game.ChangeEvents types (326, 327) sit in the main run, so the
            // Belsavel.Game ranges at 101 to 109 and 491 to 558 do not hold every Game type.
            knownTypes.Add(typeof(Belsavel.Game.ChangeEvents.PlaceGroundTileChangeEventMessage), 326);
            knownTypes.Add(typeof(Belsavel.Game.ChangeEvents.PlaceWallTileChangeEventMessage), 327);
            knownTypes.Add(typeof(Belsavel.MysteryBox.ChangeEvents.PlayMysteryBoxChangeEventMessage), 328);
            knownTypes.Add(typeof(Belsavel.Core.Initialization.PrefabPreloadInfoMessage), 329);
            knownTypes.Add(typeof(Belsavel.Core.Initialization.PreloadedPrefabEntryMessage), 330);
            // The Promotion ads entries at 331 to 337 put each …ItemMessage before its plain form
            // for Dialog, Icon and Menu. PromotionAdsMessage ends the group because s follows d, i
            // and m when case is ignored.
            knownTypes.Add(typeof(Belsavel.Ads.PromotionAdDialogItemMessage), 331);
            knownTypes.Add(typeof(Belsavel.Ads.PromotionAdDialogMessage), 332);
            knownTypes.Add(typeof(Belsavel.Ads.PromotionAdIconItemMessage), 333);
            knownTypes.Add(typeof(Belsavel.Ads.PromotionAdIconMessage), 334);
            knownTypes.Add(typeof(Belsavel.Ads.PromotionAdMenuItemMessage), 335);
            knownTypes.Add(typeof(Belsavel.Ads.PromotionAdMenuMessage), 336);
            knownTypes.Add(typeof(Belsavel.Ads.PromotionAdsMessage), 337);
            knownTypes.Add(typeof(Belsavel.Core.Editor.ProtoProcessedSkinnedFBXData), 338);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.PuzzleHintsChangeEventMessage), 339);
            knownTypes.Add(typeof(Belsavel.Puzzle.PuzzleItemRewardMessage), 340);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.PuzzleUserInfoMessage), 341);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.QuestCompleteChangeEventMessage), 342);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.QuestMessage), 343);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.QuestProgressMessage), 344);
            knownTypes.Add(typeof(global::QuestRewardsMessage), 345);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.QuestTaskChangeEventMessage), 346);
            // QuestCriterionMessage (347) comes after QuestTaskChangeEventMessage, although by
            // name it would precede QuestMessage (343). As with the Test entries, its position has
            // no effect on its key.
            knownTypes.Add(typeof(Belsavel.Core.GameContext.QuestCriterionMessage), 347);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.QuestTaskMessage), 348);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.RateThisGameDeclinedChangeEventMessage), 349);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.RateThisGameNoticeMessage), 350);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.ReachGateChangeEventMessage), 351);
            knownTypes.Add(typeof(Belsavel.ReactExperience.DisplayNotice.ReactExperienceRewardsNoticeMessage), 352);
            knownTypes.Add(typeof(Belsavel.Core.API.RealTimeCredentialResponseMessage), 353);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.ReceivedRequestMessage), 354);
            knownTypes.Add(typeof(Belsavel.WorldEvent.ChangeEvents.ReceiveWorldEventPrizeChangeEventMessage), 355);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventDisplayInfoMessage), 356);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.ReplayEventGainInitialProgressBonusChangeEventMessage), 357);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.ReplayEventIntroDialogSeenChangeEventMessage), 358);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventLeaderboardUserMessage), 359);
            // The ReplayEvent… entries from 356 to 367 mix three qualifiers: Belsavel.ReplayEvent,
            // Belsavel.Core.ChangeEvents (357, 358, 364) and Belsavel.Puzzle.DisplayNotice (361).
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventMessage), 360);
            knownTypes.Add(typeof(Belsavel.Puzzle.DisplayNotice.ReplayEventNoticeMessage), 361);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventPayerBucketsMessage), 362);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventPerformanceTiersRewardsMessage), 363);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.ReplayEventProgressChangeEventMessage), 364);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventProgressLeaderboardMessage), 365);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventProgressMessage), 366);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.ReplayEventRewardsMessage), 367);
            knownTypes.Add(typeof(Belsavel.Core.API.RequestMessage), 368);
            knownTypes.Add(typeof(Belsavel.Core.API.ResetUserMessage), 369);
            knownTypes.Add(typeof(Belsavel.Core.API.ResponseMessage), 370);
            knownTypes.Add(typeof(Belsavel.EntityComponentSystem.RewardComponentMessage), 371);
            knownTypes.Add(typeof(Belsavel.RewardedVideoAds.RewardedVideoAdsConfigMessage), 372);
            knownTypes.Add(typeof(Belsavel.RewardedVideoAds.RewardedVideoAdsLimiterMessage), 373);
            knownTypes.Add(typeof(Belsavel.RewardedVideoAds.RewardedVideoAdsRewardPlacementToSequenceMessage), 374);
            knownTypes.Add(typeof(Belsavel.RewardedVideoAds.RewardedVideoAdsRewardSequenceEntryMessage), 375);
            knownTypes.Add(typeof(Belsavel.RewardedVideoAds.RewardedVideoAdsRewardSequenceMessage), 376);
            knownTypes.Add(typeof(Belsavel.RewardedVideoAds.RewardedVideoAdsUserViewsMessage), 377);
            // RewardGroupBundleMessage (378, Belsavel.RewardGroupBundles) precedes
            // RewardGroupMessage (379, Belsavel.Rewards) because B sorts before M.
            knownTypes.Add(typeof(Belsavel.RewardGroupBundles.RewardGroupBundleMessage), 378);
            knownTypes.Add(typeof(Belsavel.Rewards.RewardGroupMessage), 379);
            knownTypes.Add(typeof(Belsavel.Items.RewardItemMessage), 380);
            knownTypes.Add(typeof(Belsavel.Rewards.RewardMessage), 381);
            knownTypes.Add(typeof(Belsavel.Rewards.RewardQuantityMessage), 382);
            knownTypes.Add(typeof(global::RewardViewMessage), 383);
            knownTypes.Add(typeof(Belsavel.Puzzle.SaveEditedLevelDataMessage), 384);
            knownTypes.Add(typeof(Belsavel.Puzzle.SaveWorldMessage), 385);
            knownTypes.Add(typeof(SelfDescribingProtobufMessage), 386);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.SellCellChangeEventMessage), 387);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.SellItemFromStorageChangeEventMessage), 388);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.SellWallDecoChangeEventMessage), 389);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.SendClientCurrencyStateChangeEventMessage), 390);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.SendClientGlobalEventProgressStateChangeEventMessage), 391);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.SendClientPuzzleInventoryStateChangeEventMessage), 392);
            knownTypes.Add(typeof(Belsavel.Social.ChangeEvents.SendGiftChangeEventMessage), 393);
            knownTypes.Add(typeof(Belsavel.Social.ChangeEvents.SendRequestChangeEventMessage), 394);
            knownTypes.Add(typeof(Belsavel.Core.API.SessionMessage), 395);
            knownTypes.Add(typeof(Belsavel.Core.API.SetDeviceTokenMessage), 396);
            knownTypes.Add(typeof(Belsavel.Core.AppConstants.SharedConstantsMessage), 397);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.ShownPackChangeEventMessage), 398);
            knownTypes.Add(typeof(Belsavel.OrderBoard.SingleOrderItemRequirementMessage), 399);
            knownTypes.Add(typeof(Belsavel.OrderBoard.SingleOrderRewardMessage), 400);
            knownTypes.Add(typeof(Belsavel.OrderBoard.SingleOrderSlotMessage), 401);
            knownTypes.Add(typeof(Belsavel.OrderBoard.SingleOrderTicketMessage), 402);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.SkipQuestTaskChangeEventMessage), 403);
            // The Belsavel.Core.SocialSignOn entries at 404 to 413 run together by name. Each
            // …RequestMessage precedes its …ResponseMessage because q sorts before s.
            // FacebookSignInParametersMessage (203) and UpdateSocialProfileMessage (451) share the
            // qualifier but sort elsewhere.
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.SocialLoginMessage), 404);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.SocialNetworkSignInParametersMessage), 405);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.SocialSignInMessage), 406);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.SocialSignInResponseMessage), 407);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.SocialSignOutAttemptRequestMessage), 408);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.SocialSignOutAttemptResponseMessage), 409);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.SocialSignOutMessage), 410);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.SocialSignOutResponseMessage), 411);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.SocialUserProfileRequestMessage), 412);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.SocialUserProfileResponseMessage), 413);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.SoundSettingsChangeEventMessage), 414);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.SoundSettingsMessage), 415);
            knownTypes.Add(typeof(Belsavel.OrderBoard.ChangeEvents.SpeedUpOrderBoardCooldownChangeEventMessage), 416);
            knownTypes.Add(typeof(Belsavel.PerformanceTracking.ChangeEvents.StallSampleMessage), 417);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.StartCraftChangeEventMessage), 418);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.StartQuestChangeEventMessage), 419);
            knownTypes.Add(typeof(Belsavel.Items.StorageItemMessage), 420);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.StoreCellChangeEventMessage), 421);
            // StoreCellChangeEventMessage (421) precedes StoreCellCraftQueueItemChangeEventMessage
            // (422) because, after StoreCell, the h of Change sorts before the r of Craft.
            knownTypes.Add(typeof(Belsavel.CellBoard.StoreCellCraftQueueItemChangeEventMessage), 422);
            knownTypes.Add(typeof(Belsavel.GlobalCraftQueue.StoreGlobalCraftChangeEventMessage), 423);
            knownTypes.Add(typeof(Belsavel.Shop.StoreProductMessage), 424);
            knownTypes.Add(typeof(Belsavel.Shop.StoreTransactionResponseMessage), 425);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.StoreWallDecoChangeEventMessage), 426);
            // Belsavel.Tutorials.TutorialMessage (442) and Belsavel.Game.TutorialMessage (555) share a
            // simple name but are different Types. Each has its own key. The full namespace is
            // what tells them apart, so it must be kept when entries are edited. The same pairing
            // holds for TutorialActionMessage (438 and 545) and TutorialStepMessage (445 and 556).
            knownTypes.Add(typeof(StringArrayMessage), 427);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.SuppressInterstitialAdsChangeEventMessage), 428);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.TapOnCellChangeEventMessage), 429);
            knownTypes.Add(typeof(Belsavel.Puzzle.TileMessage), 430);
            knownTypes.Add(typeof(Belsavel.Puzzle.TileSlotMessage), 431);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.TrackerChangeEventMessage), 432);
            knownTypes.Add(typeof(Belsavel.Core.AppConstants.TrackingPreferenceDetailsMessage), 433);
            // The Belsavel.Tutorials entries at 434 to 445 start with the TutorialAction… group.
            // TutorialActionMessage (438) lands in the middle of that group because M falls
            // between the G of GameObject and the P of Position.
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialActionCellInfoMessage), 434);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialActionCraftInfoMessage), 435);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialActionDialogInfoMessage), 436);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialActionGameObjectInfoMessage), 437);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialActionMessage), 438);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialActionPositionInfoMessage), 439);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialActionStateInfoMessage), 440);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialCompletedChangeEventMessage), 441);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialMessage), 442);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialProgressUpdatedChangeEventMessage), 443);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialSkippedChangeEventMessage), 444);
            knownTypes.Add(typeof(Belsavel.Tutorials.TutorialStepMessage), 445);
            // Belsavel.Levels.UnlockAllLevelsMessage is followed by two Unlock… events from
            // Belsavel.CellBoard and Belsavel.GlobalCraftQueue. The Unstore… events at 449 and 450
            // come after them because l precedes s.
            knownTypes.Add(typeof(Belsavel.Levels.UnlockAllLevelsMessage), 446);
            knownTypes.Add(typeof(Belsavel.CellBoard.UnlockCellCraftQueueSlotChangeEventMessage), 447);
            knownTypes.Add(typeof(Belsavel.GlobalCraftQueue.UnlockGlobalCraftSlotChangeEventMessage), 448);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.UnstoreCellChangeEventMessage), 449);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.UnstoreWallDecoChangeEventMessage), 450);
            knownTypes.Add(typeof(Belsavel.Core.SocialSignOn.UpdateSocialProfileMessage), 451);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.UpdateUserStatChangeEventMessage), 452);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.UpgradeCellChangeEventMessage), 453);
            knownTypes.Add(typeof(Belsavel.Core.ChangeEvents.UsedSpaceTrackingChangeEventMessage), 454);
            // The single User… messages from 455 to 475 are separate Types from the User… wrappers
            // at 55 to 61 and 96 to 100. For example, UserExpansionMessage (461) and
            // UserExpansionDictionaryMessage (56) each need their own entry.
            knownTypes.Add(typeof(Belsavel.OrderBoard.UserBufferedOrdersMessage), 455);
            knownTypes.Add(typeof(Belsavel.BundlePacks.UserBundlePackMessage), 456);
            knownTypes.Add(typeof(Belsavel.BundlePacks.UserBundlePackOfferCountMessage), 457);
            knownTypes.Add(typeof(Belsavel.CellBoard.UserCellCraftQueueMessage), 458);
            knownTypes.Add(typeof(Belsavel.CellBoard.UserCellCraftQueueStateMessage), 459);
            knownTypes.Add(typeof(Belsavel.DecorationNodes.UserDefinedNodeMessage), 460);
            knownTypes.Add(typeof(Belsavel.CellBoard.UserExpansionMessage), 461);
            knownTypes.Add(typeof(Belsavel.Currency.UserGameCurrencyCapMessage), 462);
            knownTypes.Add(typeof(Belsavel.GlobalCraftQueue.UserGlobalCraftQueueMessage), 463);
            knownTypes.Add(typeof(Belsavel.GlobalCraftQueue.UserGlobalCraftStateMessage), 464);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.UserInfoMessage), 465);
            knownTypes.Add(typeof(Belsavel.CellBoard.UserItemMessage), 466);
            knownTypes.Add(typeof(Belsavel.Loot.UserLootTrackingMessage), 467);
            knownTypes.Add(typeof(Belsavel.Membership.UserMembershipMessage), 468);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.UserProgressMessage), 469);
            knownTypes.Add(typeof(Belsavel.ReplayEvent.UserReplayEventLeaderboardInfoMessage), 470);
            knownTypes.Add(typeof(Belsavel.RewardedVideoAds.UserRewardedVideoAdsRewardSequenceDataMessage), 471);
            knownTypes.Add(typeof(Belsavel.Items.UserScheduledItemGrantPerThresholdMessage), 472);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.UserSettingsMessage), 473);
            knownTypes.Add(typeof(Belsavel.Tutorials.UserTutorialProgressMessage), 474);
            knownTypes.Add(typeof(Belsavel.WorldEvent.UserWorldEventMessage), 475);
            knownTypes.Add(typeof(Belsavel.DisplayNotice.ValuePackNoticeMessage), 476);
            knownTypes.Add(typeof(Vector3Message), 477);
            knownTypes.Add(typeof(Belsavel.CellBoard.WallDecorationMessage), 478);
            knownTypes.Add(typeof(Belsavel.CellBoard.WallFeatureMessage), 479);
            knownTypes.Add(typeof(Belsavel.CellBoard.WallMessage), 480);
            knownTypes.Add(typeof(Belsavel.WorldEvent.WorldEventItemRewardMessage), 481);
            // WorldEventMessage (482) ends the main run. Other WorldEvent-named types sit at 145,
            // 355, 475 and 481, and SpecialWorldEventMessage (523) is a
            // Belsavel.Game.LimitedTimeEvents type.
            knownTypes.Add(typeof(Belsavel.WorldEvent.WorldEventMessage), 482);
            // A second run of ListMessage types starts again at C here and ends at S with 490,
            // apart from the first list run at 62 to 100.
            knownTypes.Add(typeof(Belsavel.Shop.CachedTransactionListMessage), 483);
            knownTypes.Add(typeof(Belsavel.CurrencyGroupBundles.CurrencyGroupBundleDataListMessage), 484);
            // GetInstalledBinaryListMessage (Belsavel.Core.API) and InstalledBinaryListMessage
            // (486, Belsavel.Core.GameContext) differ only by the Get prefix, and they are
            // separate Types in different namespaces.
            knownTypes.Add(typeof(Belsavel.Core.API.GetInstalledBinaryListMessage), 485);
            knownTypes.Add(typeof(Belsavel.Core.GameContext.InstalledBinaryListMessage), 486);
            knownTypes.Add(typeof(Belsavel.Puzzle.LevelResourceAmountListMessage), 487);
            knownTypes.Add(typeof(Belsavel.OrderBoard.OrderSlotListMessage), 488);
            knownTypes.Add(typeof(Belsavel.OrderBoard.OrderTicketListMessage), 489);
            knownTypes.Add(typeof(Belsavel.Shop.StoreProductListMessage), 490);
            // Keys 491 through 558 cover types from Belsavel.Game and its sub-namespaces, again in
            // rough alphabetical order within the block. Several of these names also exist in
            // Belsavel.Tutorials or Belsavel.Core, so the full namespace must stay on each reference.
            knownTypes.Add(typeof(Belsavel.Game.ChangeEvents.AppBuyItemChangeEventMessage), 491);
            // Belsavel.Game.AppConstantsMessage is a single type. In Belsavel.Core.AppConstants,
            // the same word is the qualifier for TrackingPreferenceMessage (13),
            // SharedConstantsMessage (397), TrackingPreferenceDetailsMessage (433) and
            // AssetQuality (563).
            knownTypes.Add(typeof(Belsavel.Game.AppConstantsMessage), 492);
            // AppItemMessage is qualified Belsavel.Game, while AppItemListMessage (108) is
            // Belsavel.Game.Items.
            knownTypes.Add(typeof(Belsavel.Game.AppItemMessage), 493);
            knownTypes.Add(typeof(Belsavel.Game.AppLevelDataEndGameBundleCriteriaMessage), 494);
            knownTypes.Add(typeof(Belsavel.Game.AppLevelDataMessage), 495);
            knownTypes.Add(typeof(Belsavel.Game.AppLevelMessage), 496);
            knownTypes.Add(typeof(Belsavel.Game.AppLevelProgressMessage), 497);
            // AppLimitedTimeEventTaskMessage sits one namespace level deeper, yet it sorts among
            // the Belsavel.Game App… entries by simple name alone.
            knownTypes.Add(typeof(Belsavel.Game.LimitedTimeEvents.AppLimitedTimeEventTaskMessage), 498);
            knownTypes.Add(typeof(Belsavel.Game.AppTileMessage), 499);
            knownTypes.Add(typeof(Belsavel.Game.AppTileSlotMessage), 500);
            knownTypes.Add(typeof(Belsavel.Game.ChangeEvents.AppUseItemChangeEventMessage), 501);
            knownTypes.Add(typeof(Belsavel.Game.AppUserInfoMessage), 502);
            knownTypes.Add(typeof(Belsavel.Game.ChainLockMessage), 503);
            knownTypes.Add(typeof(Belsavel.Game.ConveyorBeltMessage), 504);
            knownTypes.Add(typeof(Belsavel.Game.ConveyorBeltSectionMessage), 505);
            knownTypes.Add(typeof(Belsavel.Game.ChangeEvents.DeclinedFBConnectChangeEventMessage), 506);
            // EditorLevelMessage is a Belsavel.Game type, unrelated by qualifier to the
            // Belsavel.Core.Editor types at 207 and 338.
            knownTypes.Add(typeof(Belsavel.Game.EditorLevelMessage), 507);
            knownTypes.Add(typeof(Belsavel.Game.FacebookDialogConstantsMessage), 508);
            knownTypes.Add(typeof(Belsavel.Game.ChangeEvents.FinishLevelChangeEventMessage), 509);
            knownTypes.Add(typeof(Belsavel.Game.GlassDescriptorMessage), 510);
            // The two notices at 511 and 512 sort under G, between GlassDescriptorMessage (510)
            // and GoalBossMessage (513), despite their five-part namespace.
            knownTypes.Add(typeof(Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventEventEndRewardNoticeMessage), 511);
            knownTypes.Add(typeof(Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice.GlobalEventThresholdRewardNoticeMessage), 512);
            knownTypes.Add(typeof(Belsavel.Game.GoalBossMessage), 513);
            knownTypes.Add(typeof(Belsavel.Game.GoalDropMessage), 514);
            knownTypes.Add(typeof(Belsavel.Game.GoalGlassMessage), 515);
            knownTypes.Add(typeof(Belsavel.Game.GoalRecipeMessage), 516);
            knownTypes.Add(typeof(Belsavel.Game.DisplayNotice.GrantsItemForIapNoticeMessage), 517);
            knownTypes.Add(typeof(Belsavel.Game.LevelGoalMessage), 518);
            knownTypes.Add(typeof(Belsavel.Game.LocalNotificationConstantsMessage), 519);
            knownTypes.Add(typeof(Belsavel.Game.LocalNotificationMessage), 520);
            knownTypes.Add(typeof(Belsavel.Game.RecipeAmountMessage), 521);
            knownTypes.Add(typeof(Belsavel.Game.SocialPlatformMessage), 522);
            knownTypes.Add(typeof(Belsavel.Game.LimitedTimeEvents.SpecialWorldEventMessage), 523);
            knownTypes.Add(typeof(Belsavel.Game.SplitterAttributeMessage), 524);
            knownTypes.Add(typeof(Belsavel.Game.ChangeEvents.StartLevelChangeEventMessage), 525);
            knownTypes.Add(typeof(Belsavel.Game.TileAttributeMessage), 526);
            // The TilePrimaryProperty… group runs from 527 to 538. The plain
            // TilePrimaryPropertyMessage falls at 533, between DropIngredient and Pinata, because
            // of its letter M. The dictionary never treats one of these entries as a fallback for
            // another.
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertyBreakableMessage), 527);
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertyBurrowMessage), 528);
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertyChargeableMessage), 529);
            // This is the Belsavel.Game variant of TutorialActionMessage. It must not be confused
            // with Belsavel.Tutorials.TutorialActionMessage at key 438. Because both are registered,
            // shortening either name would make the reference ambiguous or bind it to the wrong
            // type.
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertyColoredMessage), 530);
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertyControlMessage), 531);
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertyDropIngredientMessage), 532);
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertyMessage), 533);
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertyPinataMessage), 534);
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertySpecialMessage), 535);
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertySplitterMessage), 536);
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertySpreadableMessage), 537);
            // After the shared Spreadable, M comes before P, so the …SpreadablePlusMessage follows
            // the …SpreadableMessage.
            knownTypes.Add(typeof(Belsavel.Game.TilePrimaryPropertySpreadablePlusMessage), 538);
            // TileSlotPropertiesMessage (539) precedes the TileSlotProperty… types at 540 to 543
            // because, after Propert, i sorts before y.
            knownTypes.Add(typeof(Belsavel.Game.TileSlotPropertiesMessage), 539);
            knownTypes.Add(typeof(Belsavel.Game.TileSlotPropertyChainMessage), 540);
            knownTypes.Add(typeof(Belsavel.Game.TileSlotPropertyGlassMessage), 541);
            knownTypes.Add(typeof(Belsavel.Game.TileSlotPropertyTrappedMessage), 542);
            knownTypes.Add(typeof(Belsavel.Game.TileSlotPropertyWallMessage), 543);
            knownTypes.Add(typeof(Belsavel.Game.TileToPrefabMapMessage), 544);
            // Belsavel.Game.LevelType (569), ConveyorBeltType (567) and the other Game enums are
            // included alongside the Core enums. Every enum listed here keeps a key in the same
            // range as the messages, so a new message type cannot reuse any number from 559
            // through 572.
            knownTypes.Add(typeof(Belsavel.Game.TutorialActionMessage), 545);
            // In this Belsavel.Game group, TutorialActionMessage (545) comes first because
            // SelectBoost, Swap and UseBoostOnSlot all sort after M. In the Belsavel.Tutorials
            // group it sits in the middle.
            knownTypes.Add(typeof(Belsavel.Game.TutorialActionSelectBoostMessage), 546);
            knownTypes.Add(typeof(Belsavel.Game.TutorialActionSwapMessage), 547);
            knownTypes.Add(typeof(Belsavel.Game.TutorialActionUseBoostOnSlotMessage), 548);
            // The TutorialComponent… types at 549 to 554 sort Arrow, Dialog, LargeDialog, Message,
            // Components, Spotlight. TutorialComponentType is registered later, at 572.
            knownTypes.Add(typeof(Belsavel.Game.TutorialComponentArrowMessage), 549);
            knownTypes.Add(typeof(Belsavel.Game.TutorialComponentDialogMessage), 550);
            knownTypes.Add(typeof(Belsavel.Game.TutorialComponentLargeDialogMessage), 551);
            knownTypes.Add(typeof(Belsavel.Game.TutorialComponentMessage), 552);
            knownTypes.Add(typeof(Belsavel.Game.TutorialComponentsMessage), 553);
            knownTypes.Add(typeof(Belsavel.Game.TutorialComponentSpotlightMessage), 554);
            knownTypes.Add(typeof(Belsavel.Game.TutorialMessage), 555);
            knownTypes.Add(typeof(Belsavel.Game.TutorialStepMessage), 556);
            knownTypes.Add(typeof(Belsavel.Game.WorldMapVignetteMessage), 557);
            knownTypes.Add(typeof(Belsavel.Game.WorldMapVignetteScriptMessage), 558);
            // WallOrientation (559) opens the last run, keys 559 to 572, whose names do not end in
            // Message. This run is not sorted by name: Direction comes before Anchor, for example.
            knownTypes.Add(typeof(Belsavel.CellBoard.WallOrientation), 559);
            // BuildEnvironment comes from Belsavel.Core.Initialization, the same namespace as the
            // preload messages at 7, 117, 329 and 330. It is registered here as an enum rather
            // than among those messages.
            knownTypes.Add(typeof(Belsavel.Core.Initialization.AppConfig.BuildEnvironment), 560);
            // ErrorType is nested inside Belsavel.Core.API.ErrorMessage, which itself holds key 195.
            // The nested enum is a separate Type with its own key, 561. Registering the outer
            // class does not cover the nested enum, and the reverse is also true.
            knownTypes.Add(typeof(Belsavel.Core.API.ErrorMessage.ErrorType), 561);
            // ItemRewardType is nested in Belsavel.Items.RewardItemMessage, which holds key 380. As
            // with ErrorType, the enum needs its own entry and key, 562, separate from its
            // containing class.
            knownTypes.Add(typeof(Belsavel.Items.RewardItemMessage.ItemRewardType), 562);
            // AssetQuality sits in the final run, not next to AssetLODDeviceTierCacheMessage (126)
            // or AssetMetaInfoMessage (127), because this run is kept apart from the alphabetical
            // run.
            knownTypes.Add(typeof(Belsavel.Core.AppConstants.AssetQuality), 563);
            // Direction (564) and Anchor (565) are registered as top-level enums in Belsavel.Core,
            // separate from ConveyorBeltDirection (568) in Belsavel.Game. Enums with similar names
            // still need distinct keys.
            knownTypes.Add(typeof(Belsavel.Core.Direction), 564);
            knownTypes.Add(typeof(Belsavel.Core.Anchor), 565);
            // Belsavel.Game.BonusType is an enum, not a message, so its entry relies on the table
            // accepting enum Types next to message classes.
            knownTypes.Add(typeof(Belsavel.Game.BonusType), 566);
            // ConveyorBeltType (567) and ConveyorBeltDirection (568) share a name with
            // ConveyorBeltMessage (504) and ConveyorBeltSectionMessage (505), but each is a
            // separate Type key.
            knownTypes.Add(typeof(Belsavel.Game.ConveyorBeltType), 567);
            knownTypes.Add(typeof(Belsavel.Game.ConveyorBeltDirection), 568);
            knownTypes.Add(typeof(Belsavel.Game.LevelType), 569);
            knownTypes.Add(typeof(Belsavel.Game.LocalNotificationType), 570);
            // GlassType (571) is a separate key from GlassDescriptorMessage (510),
            // GoalGlassMessage (515) and TileSlotPropertyGlassMessage (541).
            knownTypes.Add(typeof(Belsavel.Game.GlassType), 571);
            // This is the last entry. Its key, 572, is one less than the capacity of 573 because
            // keys start at 0. An appended type would take 573, and the capacity would then need
            // to be 574 to stay exact.
            knownTypes.Add(typeof(Belsavel.Game.TutorialComponentType), 572);
        }
    }
}
