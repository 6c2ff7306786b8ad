/*
 * Feeds a level's leaderboard to a table view. Initialize must run before the table asks for
 * cells; it turns the level's friend scores plus the player's own score into a list sorted from
 * highest to lowest. Entries with zero or negative score are removed, as are friends who are not
 * in the friends-playing-game list or have no name, and the names of kept friends are stored for
 * the rows. Each cell shows one entry, with its place taken from its position in that list. The
 * connect action runs through ConnectToFacebook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core.GameContext;
using Belsavel.UI;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Levels
{
    public class LevelsLeaderboardController : ITableViewDataSource
    {
        /// <summary>
        /// Key under which the player's own score is stored; rows with this key use myPrefabName
        /// and take FB.UserId as their id.
        /// </summary>
        private static string _MY_NAME = "Me";
        private List<KeyValuePair<string, int>> _itemList = new List<KeyValuePair<string, int>>();
        private Dictionary<string, string> _friendNames = new Dictionary<string, string>();
        public string friendPrefabName;
        public string myPrefabName;
        public int giftItemId;
        public string giftMessage;
        public string giftDialogTitle;
        public int myScore;
        public LevelsLeaderboardLevelMessage levelMessage;
        public Vector2   cellSize;

        public Action    fbAction;
        public int       fbReward;
        public bool      showFBRewardView;

        int ITableViewDataSource.GetNumberOfCellsForTableView(TableViewBase tableView) {
            return _itemList.Count;
        }

        Vector2 ITableViewDataSource.GetSizeForCellInTableView(TableViewBase tableView, int index) {
            return cellSize;
        }

        /// <summary>
        /// Cells are keyed by index. A reused cell is filled at once, while a new cell gets an
        /// empty RectTransform object, and the row prefab is loaded onto it and filled in the load
        /// callback.
        /// </summary>
        GameObject ITableViewDataSource.GetCellForIndexInTableView(TableViewBase tableView, int index) {
            var id = "LevelsLeaderboardItemView_" + index;
            GameObject go = tableView.GetReusableCell(id);
            if(go == null) {
                go = new GameObject(id, new System.Type[] { typeof(RectTransform) });
                var itemPair = _itemList[index];
                string prefabName = myPrefabName;
                if(!itemPair.Key.Equals(_MY_NAME)) prefabName = friendPrefabName; 
                PrefabLoader.InstantiateOnObject(go, prefabName, (GameObject loadedObject)  => {
			        SetupRow(loadedObject, index);
		        });
            } else {
                SetupRow(go, index);
            }

            return go;
        }

        public void Initialize() {
            Dictionary<string, int> scoreDictionary = null;
            // With no scores for the level, the list starts empty and ends up holding only the
            // player.
            if(levelMessage == null || levelMessage.scores == null || levelMessage.scores.data == null) {
                scoreDictionary = new Dictionary<string, int>();
            }
            else {
                scoreDictionary = new Dictionary<string, int>(levelMessage.scores.data);
            }
            
            //Add myself
            scoreDictionary.Add(_MY_NAME, myScore);

            Dictionary<string, FacebookFriendPlayingGameMessage> friendsPlayingGame = null;
            if(Singleton<FacebookFriendsPlayingGame>.Instance != null && Singleton<FacebookFriendsPlayingGame>.Instance.IsAvailable())
                friendsPlayingGame = Singleton<FacebookFriendsPlayingGame>.Instance.FriendsPlayingGame.data;
            else
                friendsPlayingGame = new Dictionary<string, FacebookFriendPlayingGameMessage>();

            _itemList =  scoreDictionary.ToList();
            // Sorts by score from highest to lowest; equal scores keep no set order, since
            // List.Sort is not stable.
            _itemList.Sort(delegate(KeyValuePair<string, int> firstPair, KeyValuePair<string, int> secondPair)
            {
                return firstPair.Value < secondPair.Value ? 1 : firstPair.Value > secondPair.Value ? -1 : 0;
            });

            //Set friends names and remove friends without name
            for(int i = _itemList.Count - 1; i >= 0; i--)
            {
                // Walks backwards so that RemoveAt does not shift the entries still to be visited.
                // Example: scores {Me: 0, A: 30, B: 10}, with only A named, sort to A, B, Me; Me
                // is removed for its zero score and B for having no name, leaving A in place 1.
                var pair = _itemList[i];
                //Removing friends with 0 points
                if(pair.Value <= 0) {
                    _itemList.RemoveAt(i);
                    continue;
                }

                if(pair.Key.Equals(_MY_NAME)) continue;

                FacebookFriendPlayingGameMessage friendInfo = friendsPlayingGame.GetValueOrDefault<string, FacebookFriendPlayingGameMessage>(pair.Key);
                if(friendInfo == null || string.IsNullOrEmpty(friendInfo.fbName)) 
                    _itemList.RemoveAt(i);
                else
                    _friendNames.Update(pair.Key, friendInfo.fbName);
            }
        }

        private void SetupRow(GameObject loadedObject, int index) {
            var itemView = loadedObject.GetComponentInChildren<LevelsLeaderboardItemView>();
            if(itemView == null) return;
            var itemPair = _itemList[index];

            string fbuid = null;
            string name = null;
            if(itemPair.Key.Equals(_MY_NAME)) {
                fbuid = FB.UserId;
                name = itemPair.Key;
            } else {
                fbuid = itemPair.Key;
                name = _friendNames.GetValueOrDefault(itemPair.Key);
            }

            LevelsLeaderboardItemController itemData = new LevelsLeaderboardItemController();
            itemData.name = name;
            itemData.score = itemPair.Value;
            // Place is one-based, so index 0 shows as place 1.
            itemData.place = index + 1;
            itemData.fbuid = fbuid;
            itemData.giftItemId = giftItemId;
            itemData.giftMessage = giftMessage;
            itemData.giftDialogTitle = giftDialogTitle;
            itemView.Configure(itemData);
        }

        public int ItemListCount() {
            return _itemList.Count;
        }
        
        /// <summary>
        /// Does nothing when no fbAction was set.
        /// </summary>
        public void ConnectToFacebook() {
            if(fbAction != null) {
                fbAction();
            }
        }
    }
}
