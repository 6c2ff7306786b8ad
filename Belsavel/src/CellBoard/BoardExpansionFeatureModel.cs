/*
 * Answers the expansion feature's data queries from the singleton board, expansion-list and user
 * models. AdjacentExpansions walks every known expansion and keeps those that are enabled,
 * sign-bearing, unfinished and touching either the board's bounds or a completed expansion.
 * StartUserExpansion only unlocks the expansion key and calls a quest hook. FinishUserExpansion
 * clears the board bounds cache and then raises the static OnExpansionAdded event that sign
 * features listen to.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Expansion;
using UnityEngine;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Base class for the model side of expansion features.
    /// </summary>
    public class BoardExpansionFeatureModel : IExpansionFeatureDatasource
    {
        public BoardExpansionFeatureModel() {}

        protected SharedBoard BoardModel
        {
            get { return Singleton<SharedBoard>.Instance; }
        }

        protected SharedExpansionList ExpansionListModel
        {
            get { return Singleton<SharedExpansionList>.Instance; }
        }

        protected UserInfo UserModel
        {
            get { return Singleton<UserInfo>.Instance; }
        }

        protected Rect BoundingRect
        {
            // Reads SharedBoard's bounds, which already take in every completed expansion and stay
            // cached until cleared.
            get { return BoardModel.BoundingRect; }
        }

        #region IExpansionFeatureDatasource implementation

        public UserExpansionDictionaryMessage UserExpansions
        {
            get { return BoardModel.UserExpansions; }
        }

        public GroundMessage Ground
        {
            get { return BoardModel.Ground; }
        }

        public int NumUserExpansions()
        {
            // Counts every user expansion record, finished or not.
            return UserExpansions.data.Count;
        }

        public UserExpansionMessage UserExpansion(int expansionId)
        {
            UserExpansionMessage expansion = null;
            UserExpansions.data.TryGetValue(expansionId, out expansion);
            return expansion;
        }

        public void AddUserExpansion(UserExpansionMessage expansion)
        {
            // Dictionary.Add throws on a second record with the same expansion id.
            UserExpansions.data.Add(expansion.expansionId, expansion);
        }

        // Check all adjacent expansions, which by default are only board expansions
        public List<IExpansionMessage> AdjacentExpansions()
        {
            List<IExpansionMessage> adjacentExpansions = new List<IExpansionMessage>();
            foreach (IExpansionMessage expansion in ExpansionListModel.Expansions)
            {
                if (expansion.BaseExpansion.IsDisabled || expansion.BaseExpansion.NeverHasSign)
                {
                    continue;
                }

                UserExpansionMessage userExpansion = UserExpansion(expansion.BaseExpansion.expansionId);
                // A null record, meaning never started, counts as unfinished, so untouched
                // expansions are listed as long as they are adjacent.
                if (UserExpansionNotFinished(userExpansion) && IsAdjacentExpansion(expansion))
                {
                    adjacentExpansions.Add(expansion);
                }
            }
            return adjacentExpansions;
        }

        /// Check if a given expansion is adjacent to our current completed expansions by iterating
        /// over our user expansions (for efficiency)
        public virtual bool IsAdjacentExpansion(IExpansionMessage expansion)
        {
            if (expansion == null ||
                expansion.BaseExpansion.IsDisabled ||
                expansion.BaseExpansion.IsLocked)
            {
                return false;
            }

            // Tried first against the combined board rectangle; if it does not touch, each
            // completed expansion's own rectangle is tried in turn.
            if (BoundingRect.IsAdjacent(expansion.BaseExpansion.BoundingRect))
            {
                return true;
            }

            foreach (var pair in UserExpansions.data.Values)
            {
                if (!pair.IsComplete)
                {
                    continue;
                }

                IExpansionMessage purchasedExpansion = ExpansionListModel.GetExpansionById(pair.expansionId);
                // Records whose id is missing from the expansion list are skipped.
                if (purchasedExpansion == null)
                {
                    continue;
                }

                if (expansion.BaseExpansion.BoundingRect.IsAdjacent(purchasedExpansion.BaseExpansion.BoundingRect))
                {
                    return true;
                }
            }
            return false;
        }

        protected virtual bool UserExpansionNotFinished(UserExpansionMessage userExpansion)
        {
            return userExpansion == null || !userExpansion.IsComplete;
        }

        #endregion

        //
        // Start and Finish Positions
        //
        #region Start and Finish Positions

        protected virtual bool CanStartUserExpansion(int expansionId)
        {
            // If we already have the user expansion, don't allow us to purchase
            if ( UserExpansions.data.ContainsKey(expansionId) )
            {
                return false;
            }

            return true;
        }
        
        // This starts but does not finish off the user expansion
        public virtual bool StartUserExpansion(int expansionId)
        {
            // Fails for any id that already has a user record, complete or not.
            if (!CanStartUserExpansion(expansionId))
            {
                return false;
            }
            
            // The lookup result is used without a null check, so the id has to exist in the
            // expansion list; no user expansion record is added here.
            IExpansionMessage expansion = ExpansionListModel.GetExpansionById(expansionId);

            // Mark this as unlocked so we don't keep requesting the server
            UserModel.UnlockItem(expansion.BaseExpansion.ExpansionKey);
            BroadcastExpansionStartedForQuests(expansionId);
            return true;
        }

        /// <summary>
        /// groundTileId is not used in this version; the cache is cleared before the event so
        /// handlers rebuilding signs measure adjacency against the enlarged board.
        /// </summary>
        public virtual void FinishUserExpansion(int expansionId, int groundTileId) 
        {
            // The board's bounds now take in the finished expansion.
            BoardModel.ClearBoundingRectCache();
            // Send event that the expansion has finished
            OnExpansionAdded(expansionId);
        }

        /// <summary>
        /// Called after a successful start; empty here, for subclasses to fill.
        /// </summary>
        protected virtual void BroadcastExpansionStartedForQuests(int expansionId) {}
        #endregion

        //
        // Event Handlers
        //
        #region Event Handlers

        public delegate void ExpansionAddedCallback(int expansionId);
        /// <summary>
        /// Starts with an empty handler, so raising it never meets a null delegate even with no
        /// subscribers.
        /// </summary>
        public static event ExpansionAddedCallback OnExpansionAdded = (expansionId) => {};

        #endregion
    }
}
