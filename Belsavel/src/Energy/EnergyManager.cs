using Belsavel.Core;
using Belsavel.Core.GameContext;
using UnityEngine;

namespace Belsavel.Energy
{
    /// <summary>
    /// Energy regenerates in steps of EnergyIncrement every EnergyRecoveryTime seconds, measured
    /// from energyLastCheckpoint. A MaxEnergy of 0 means there is no cap.
    /// </summary>
    public class EnergyManager : GameContextModel<IUserInfoMessage, EnergyManager>, IEnergyManager
    {
        public IEnergyDataSource dataSource;

        /// <summary>
        /// Returns the current user's max allowed energy
        /// </summary>
        /// <returns>The max energy value.</returns>
        public int MaxEnergy()
        {
            return Data.UserInfo.maxEnergy;
        }

        /// <summary>
        /// Returns the time remaining until the next energy (in seconds)
        /// </summary>
        /// <returns>The time (in seconds) until the next energy.</returns>
        public int TimeUntilNextEnergy()
        {
            // Energy() also moves the checkpoint forward, so the modulo below counts from a fresh
            // point.
            if (Energy() == MaxEnergy())
            {
                return 0;
            }

            int now = (int)TimeUtils.Now;
            int energyRecoveryTime = EnergyRecoveryTime();

            // With no data source the interval is 0. This return also avoids a modulo by zero.
            if (energyRecoveryTime == 0)
            {
                return 0;
            }

            // Example: an interval of 300, a checkpoint at 1000 and now at 1750 give 750 % 300 =
            // 150 elapsed, so 150 seconds remain.
            return energyRecoveryTime - ((now - Data.UserInfo.energyLastCheckpoint) % energyRecoveryTime);
        }

        /// <summary>
        /// Idea of this function: 
        ///     We first see if the energy would be at least MaxEnergy before the next recovery period
        ///         if so then TimeUntilFullEnergy is TimeUntilNextEnergy because TimeUntilNextEnergy calc's where we would be precisely after the next recovery period
        /// Otherwise
        ///     We add the current time until the next time until full, while calculating the time until full
        /// </summary>
        /// <returns>The number of seconds until full energy</returns>
        public int TimeUntilFullEnergy()
        {
            // Clamped to at least 1, so an uncapped max of 0 still counts as a target of 1 here.
            int relMaxEnergy = Mathf.Max(MaxEnergy(), 1);
            int deltaEnergy = relMaxEnergy - Energy();

            if (deltaEnergy <= 0)
            {
                return 0;
            }

            var timeUntilNextEnergy = TimeUntilNextEnergy();
            int timeBetweenChecks = EnergyRecoveryTime();
            int energyInc = EnergyIncrement();

            // The next tick alone is enough to fill the bar.
            if (energyInc >= deltaEnergy)
            {
                return timeUntilNextEnergy;
            }

            // Example: max 10, energy 4 and increment 2 give a delta of 6. After the next tick 4
            // remain, which is ceil(4/2) = 2 more ticks. With a next tick in 150s and an interval
            // of 300, the result is 150 + 2*300 = 750s.
            int nextEnergyCheckIncrements = Mathf.CeilToInt((float)(deltaEnergy - energyInc) / energyInc);
            return timeUntilNextEnergy + (nextEnergyCheckIncrements * timeBetweenChecks);
        }

        /// <summary>
        /// Gets the player energy. Accounts for how much time has passed since the last energy update.
        /// </summary>
        /// <returns>The energy of the player.</returns>
        public int Energy()
        {
            // Regeneration is applied lazily on every read, so no timer is needed.
            UpdateEnergyCheckpoint();
            return Data.UserInfo.energy;
        }

        /// <summary>
        /// Add some energy to the player. Cannot go above the player's maximum unless specified otherwise.
        /// Returns the new energy value that may have been capped on max.
        /// </summary>
        /// <returns>The to energy.</returns>
        /// <param name="change">Change.</param>
        /// <param name="allowOverMax">If set to <c>true</c> allow over max.</param>
        public int AddToEnergy(int change, bool allowOverMax)
        {
            // Reading Energy() first applies any pending regeneration before the change.
            int newValue = Energy();
            int relMaxEnergy = MaxEnergy();

            // An uncapped max of 0, or allowOverMax, adds the change as is, in either sign.
            if (allowOverMax || relMaxEnergy == 0)
            {
                newValue += change;
            }
            else if (newValue < relMaxEnergy)
            {
                // Positive gains are capped at max. Energy already at or above max ignores
                // positive changes, while losses still apply.
                newValue = Mathf.Min(relMaxEnergy, newValue + change);
            }
            else if (change < 0)
            {
                newValue += change;
            }

            // The stored value never drops below 0, but the returned value is not clamped and can
            // be negative.
            Data.UserInfo.energy = Mathf.Max(newValue, 0);

            return newValue;
        }

        #region Private Methods
        // Constantly update the energy checkpoint
        void UpdateEnergyCheckpoint() 
        {
            // Rebuilds the checkpoint from the stored time and value, then writes back both the
            // new time and, when allowed, the capped value.
            int now = (int)TimeUtils.Now;

            int increment = EnergyIncrement();
            int timeBetweenChecks = EnergyRecoveryTime();
            int relMaxEnergy = MaxEnergy();

            int currEnergy = Data.UserInfo.energy;

            TimeUtils.Checkpoint currentCheckpoint = new TimeUtils.Checkpoint();
            currentCheckpoint.checkpointTime = Data.UserInfo.energyLastCheckpoint;
            currentCheckpoint.value = currEnergy;

            var newCheckpoint = TimeUtils.CalculateNewCheckpoint(currentCheckpoint, timeBetweenChecks, increment, relMaxEnergy, now);
            // Capped here as well, so regeneration never lifts energy past max.
            if (relMaxEnergy > 0)
            {
                newCheckpoint.value = Mathf.Min(newCheckpoint.value, relMaxEnergy);
            }

            // The checkpoint time always moves forward, even at max, so time spent full does not
            // count later.
            Data.UserInfo.energyLastCheckpoint = newCheckpoint.checkpointTime;
            // if the energy is below the max or there is no max
            if (currEnergy < relMaxEnergy || relMaxEnergy == 0)
            {
                Data.UserInfo.energy = newCheckpoint.value;
            }
        }

        // Get the energy recover interval from the data source
        private int EnergyRecoveryTime()
        {
            // A missing data source yields 0, which the callers treat as no regeneration.
            if (dataSource == null)
            {
                return 0;
            }

            return dataSource.EnergyRecoveryTime();
        }

        // Get the increment in which energy is restored
        private int EnergyIncrement()
        {
            if (dataSource == null)
            {
                return 0;
            }

            return dataSource.EnergyIncrement();
        }

        #endregion
    }
}
