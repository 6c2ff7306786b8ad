/*
 * Holds the reward factory shared by all callers. GetFactory lazily falls back to one shared
 * RewardFactory until SetFactory installs a replacement. Passing null to SetFactory makes the next
 * GetFactory return the default again.
 */
namespace Belsavel.Rewards {
    public static class RewardFactoryManager {
        static IRewardFactory _factoryInstance = null;
        static IRewardFactory _defaultFactory = null;

        public static IRewardFactory GetFactory() {
            if (_factoryInstance == null) {
                _factoryInstance = GetDefaultFactory();
            }
            return _factoryInstance;
        }

        public static IRewardFactory GetDefaultFactory() {
            if (_defaultFactory == null)
                _defaultFactory = new RewardFactory();
            return _defaultFactory;
        }
            
        public static void SetFactory( IRewardFactory factory) {
            _factoryInstance = factory;
        }
    }
}
