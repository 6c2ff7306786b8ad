using System;
using System.IO;
using UnityEngine;

namespace Belsavel.Core.Protobuf
{
    /// <summary>
    /// One message kept in one file, written and read as the message's protobuf bytes.
    /// </summary>
    public class ProtobufCache<T> where T : class, ISerializableByteArray, new()
    {
        private readonly string _path;

        public ProtobufCache(string path)
        {
            _path = path;
        }

        public bool CacheExists()
        {
            return File.Exists(_path);
        }

        /// <summary>
        /// Null when the file is missing or cannot be read as a T.
        /// </summary>
        public T ReadFromCache()
        {
            try
            {
                T message = new T();
                message.Deserialize(File.ReadAllBytes(_path));
                return message;
            }
            catch (Exception e)
            {
                Debug.LogWarning("Could not read cache " + _path + ": " + e.Message);
                return null;
            }
        }

        public void WriteToCache(T message)
        {
            string directory = Path.GetDirectoryName(_path);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllBytes(_path, message.Serialize());
        }

        public void DeleteCache()
        {
            File.Delete(_path);
        }
    }
}
