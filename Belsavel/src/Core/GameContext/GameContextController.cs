using System;
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
    /// <summary>
    /// Holds the game context: the GameContextMessage and the model messages by key. It applies
    /// every server response that carries them, hands each entry to the models registered under
    /// its key, keeps the offline caches and raises the update events with the changed keys and
    /// their values.
    /// </summary>
    public class GameContextController : MonoBehaviour, IPropertyObservable<GameContextController>
    {
        /// <summary>
        /// Raised for every change, from the server or from the offline cache, after the models
        /// hold the new data.
        /// </summary>
        public static event Action<Dictionary<string, object>> OnGameContextUpdated = delegate { };

        /// <summary>
        /// Raised before OnGameContextUpdated when the change came from the server.
        /// </summary>
        public static event Action<Dictionary<string, object>> OnGameContextUpdatedFromServer = delegate { };

        private class ModelEntry
        {
            public object owner;
            public string propertyName;
            public Func<CacheDataType> cacheType;
            public Action<object> setData;
        }

        private class Subscription : IDisposable
        {
            private GameContextController _provider;
            private IPropertyObserver<GameContextController> _observer;

            public Subscription(GameContextController provider, IPropertyObserver<GameContextController> observer)
            {
                _provider = provider;
                _observer = observer;
            }

            public void Dispose()
            {
                if (_provider != null)
                {
                    _provider._observers.Remove(_observer);
                    _provider = null;
                }
            }
        }

        private GameContextMessage _gameContext;

        /// <summary>
        /// The version of the last change event made here or acknowledged by the server. It is kept
        /// apart from the GameContextMessage, which is frozen once read.
        /// </summary>
        private uint _changeEventVersion;

        private readonly Dictionary<string, ProtobufMessage> _modelMessages = new Dictionary<string, ProtobufMessage>();
        private readonly List<ModelEntry> _models = new List<ModelEntry>();
        private readonly List<IPropertyObserver<GameContextController>> _observers = new List<IPropertyObserver<GameContextController>>();

        private void Awake()
        {
            StormAPI.OnAPIRequestSuccess += HandleAPIResponse;
            StormAPI.OnAPIRequestError += HandleAPIResponse;
        }

        private void OnDestroy()
        {
            StormAPI.OnAPIRequestSuccess -= HandleAPIResponse;
            StormAPI.OnAPIRequestError -= HandleAPIResponse;
        }

        #region Models

        /// <summary>
        /// The model gets the entry at once if it is already here. cacheType is read whenever a cache
        /// is written or loaded, so it may still change after registering.
        /// </summary>
        public void RegisterModel(object owner, string propertyName, Func<CacheDataType> cacheType, Action<object> setData)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                Debug.LogWarning("Game context model without a propertyName: " + owner);
                return;
            }

            var entry = new ModelEntry {
                owner = owner,
                propertyName = propertyName,
                cacheType = cacheType,
                setData = setData
            };
            _models.Add(entry);

            ProtobufMessage message;
            if (_modelMessages.TryGetValue(propertyName, out message))
            {
                setData(message);
            }
        }

        public void UnregisterModel(object owner)
        {
            _models.RemoveAll(entry => entry.owner == owner);
        }

        #endregion

        #region IPropertyObservable

        public IDisposable Subscribe(IPropertyObserver<GameContextController> observer)
        {
            _observers.Add(observer);
            return new Subscription(this, observer);
        }

        #endregion

        #region Change event version and offline cache

        public void UpdateChangeEventVersion(uint changeEventVersion)
        {
            _changeEventVersion = changeEventVersion;
        }

        public void SaveUserToOfflineCache()
        {
            SaveOfflineCache(CacheDataType.User);
        }

        private string CachePath(CacheDataType cacheType)
        {
            return Application.persistentDataPath + "/gameContext" + cacheType + ".pb";
        }

        /// <summary>
        /// Writes the entries of the models with this cache type; the user cache also keeps the
        /// game-context versions with the local change event version.
        /// </summary>
        private void SaveOfflineCache(CacheDataType cacheType)
        {
            var keys = new List<string>();
            var values = new List<byte[]>();
            foreach (ModelEntry entry in _models)
            {
                ProtobufMessage message;
                if (entry.cacheType() != cacheType || keys.Contains(entry.propertyName)
                    || !_modelMessages.TryGetValue(entry.propertyName, out message))
                {
                    continue;
                }
                keys.Add(entry.propertyName);
                values.Add(new SelfDescribingProtobufMessage(message).Serialize());
            }

            var cache = new ResponseMessage();
            cache.modelKeys = keys.ToArray();
            cache.modelValues = values.ToArray();

            if (cacheType == CacheDataType.User)
            {
                var versions = new GameContextMessage();
                if (_gameContext != null)
                {
                    versions.SystemDataVersion = _gameContext.SystemDataVersion;
                    versions.SystemDataPatchId = _gameContext.SystemDataPatchId;
                }
                versions.ChangeEventVersion = _changeEventVersion;
                cache.gameContext = versions.Serialize();
            }

            new ProtobufCache<ResponseMessage>(CachePath(cacheType)).WriteToCache(cache);
        }

        /// <summary>
        /// Loads what the last session cached, before the first login, and raises
        /// OnGameContextUpdated with it.
        /// </summary>
        public void LoadOfflineCache()
        {
            var changed = new Dictionary<string, object>();
            foreach (CacheDataType cacheType in new[] { CacheDataType.SDV, CacheDataType.System, CacheDataType.User })
            {
                var cache = new ProtobufCache<ResponseMessage>(CachePath(cacheType));
                if (!cache.CacheExists())
                {
                    continue;
                }

                ResponseMessage cached = cache.ReadFromCache();
                if (cached == null)
                {
                    continue;
                }

                cached.deserializedModelMessages = DeserializeProtobufMessages(cached.modelKeys, cached.modelValues);
                ApplyContext(cached, changed);
                if (cached.gameContext != null)
                {
                    _changeEventVersion = _gameContext.ChangeEventVersion;
                }
            }

            if (changed.Count > 0)
            {
                OnGameContextUpdated(changed);
            }
        }

        #endregion

        #region Server responses

        /// <summary>
        /// Turns parallel arrays of keys and SelfDescribingProtobufMessage bytes into the messages by
        /// key. Runs off the main thread; null arrays give an empty dictionary.
        /// </summary>
        public static Dictionary<string, ProtobufMessage> DeserializeProtobufMessages(string[] keys, byte[][] values)
        {
            var messages = new Dictionary<string, ProtobufMessage>();
            if (keys == null || values == null)
            {
                return messages;
            }

            for (int i = 0; i < keys.Length && i < values.Length; i++)
            {
                messages[keys[i]] = DeserializeModelMessage(values[i]);
            }
            return messages;
        }

        private static ProtobufMessage DeserializeModelMessage(byte[] bytes)
        {
            var wrapper = ProtobufMessage.Deserialize<SelfDescribingProtobufMessage>(bytes ?? new byte[0]);
            return (ProtobufMessage)wrapper.GetMessage();
        }

        /// <summary>
        /// Error responses are applied too: on a sync error the server sends its own state.
        /// </summary>
        private void HandleAPIResponse(IAPIRequest request, ResponseMessage response)
        {
            if (response.callResult.serverTime > 0)
            {
                TimeUtils.timeSkew = response.callResult.serverTime - TimeUtils.UnixTime;
            }

            var changed = new Dictionary<string, object>();
            ApplyContext(response, changed);
            if (changed.Count == 0)
            {
                return;
            }

            if (_gameContext != null && changed.ContainsKey("ChangeEventVersion"))
            {
                _changeEventVersion = _gameContext.ChangeEventVersion;
            }

            SaveOfflineCache(CacheDataType.SDV);
            SaveOfflineCache(CacheDataType.System);
            SaveOfflineCache(CacheDataType.User);

            OnGameContextUpdatedFromServer(changed);

            foreach (IPropertyObserver<GameContextController> observer in _observers.ToArray())
            {
                string property = observer.GetObservedProperty();
                if (property != null && changed.ContainsKey(property))
                {
                    observer.OnNext(this, changed[property]);
                }
            }

            OnGameContextUpdated(changed);
        }

        /// <summary>
        /// Stores the game context, its patch, the models and the patched models of the response
        /// and hands them to the models. Adds each changed key with its new value.
        /// </summary>
        private void ApplyContext(ResponseMessage response, Dictionary<string, object> changed)
        {
            if (response.gameContext != null && response.gameContext.Length > 0)
            {
                _gameContext = ProtobufMessage.Deserialize<GameContextMessage>(response.gameContext);
                AddProperties(_gameContext, changed);
            }

            if (response.patchGameContext != null && response.patchGameContext.Length > 0)
            {
                var patch = ProtobufMessage.Deserialize<GameContextMessage>(response.patchGameContext);
                if (_gameContext == null)
                {
                    _gameContext = patch;
                }
                else
                {
                    _gameContext.ClearDeserializedProperties();
                    _gameContext.ApplyPatch(patch);
                }
                AddProperties(_gameContext, changed);
            }

            if (response.deserializedModelMessages != null)
            {
                foreach (KeyValuePair<string, ProtobufMessage> model in response.deserializedModelMessages)
                {
                    SetModelMessage(model.Key, model.Value, changed);
                }
            }

            if (response.patchedModelKeys != null && response.patchedModelValues != null)
            {
                for (int i = 0; i < response.patchedModelKeys.Length && i < response.patchedModelValues.Length; i++)
                {
                    string key = response.patchedModelKeys[i];
                    ProtobufMessage patch = DeserializeModelMessage(response.patchedModelValues[i]);
                    ProtobufMessage current;
                    if (_modelMessages.TryGetValue(key, out current) && current.GetType() == patch.GetType())
                    {
                        current.ApplyPatch(patch);
                        patch = current;
                    }
                    SetModelMessage(key, patch, changed);
                }
            }
        }

        private void AddProperties(GameContextMessage gameContext, Dictionary<string, object> changed)
        {
            foreach (KeyValuePair<string, object> property in gameContext.DeserializedProperties)
            {
                changed[property.Key] = property.Value;
            }
        }

        private void SetModelMessage(string key, ProtobufMessage message, Dictionary<string, object> changed)
        {
            _modelMessages[key] = message;
            changed[key] = message;
            foreach (ModelEntry entry in _models.ToArray())
            {
                if (entry.propertyName == key)
                {
                    entry.setData(message);
                }
            }
        }

        #endregion
    }
}
