using Belsavel.Core.GameContext;
using UnityEngine;

namespace Belsavel.Core
{
    /// <summary>
    /// A model over one game-context entry. Once registered through InitGameContextModel, the
    /// controller hands it the message stored under propertyName each time that entry arrives, from
    /// the server or from the offline cache.
    /// </summary>
    public class GameContextModel<TData, TSelf> : Singleton<TSelf>, IGameContextModel
        where TData : class
        where TSelf : MonoBehaviour
    {
        /// <summary>
        /// Key of the entry in the game context.
        /// </summary>
        public string propertyName;

        /// <summary>
        /// An optional entry may be absent from the game context.
        /// </summary>
        public bool optional;

        /// <summary>
        /// Which offline cache keeps the entry; None keeps it only in memory.
        /// </summary>
        public CacheDataType cacheType = CacheDataType.None;

        private GameContextController _gcController;

        /// <summary>
        /// The entry's message, as TData; null until the entry has arrived or if it has another
        /// type.
        /// </summary>
        public TData Data { get; protected set; }

        public virtual bool IsAvailable()
        {
            return Data != null;
        }

        public void InitGameContextModel(GameContextController gcController)
        {
            _gcController = gcController;
            gcController.RegisterModel(this, propertyName, () => cacheType, SetData);
        }

        private void SetData(object data)
        {
            Data = data as TData;
        }

        protected override void OnDestroy()
        {
            if (_gcController != null)
            {
                _gcController.UnregisterModel(this);
            }
            base.OnDestroy();
        }
    }
}
