/*
 * Each T has one shared instance, stored in PlayerPrefs as JsonUtility text under a key joining
 * T's full name and the instance id.
 */
using UnityEngine;

namespace LionStudios.GDPR
{
    /// <summary>
    /// Data kept on the device under its collection and instance id. Singleton reads the stored
    /// values once, and Save stores them, so they survive a restart.
    /// </summary>
    public class PersistentData<T> : IPersistentData where T : PersistentData<T>, new()
    {
        private static T _Singleton;

        /// <summary>
        /// Unless SetInstanceId changes it, the key is T's full name plus "/default".
        /// </summary>
        private string _InstanceId = "default";

        public static T Singleton
        {
            get
            {
                if (_Singleton == null)
                {
                    _Singleton = new T();
                    string json = PlayerPrefs.GetString(_Singleton.Key, "");
                    // With no stored text, the fields keep their defaults, such as forgetMe false.
                    if (json.Length > 0)
                        JsonUtility.FromJsonOverwrite(json, _Singleton);
                }

                return _Singleton;
            }
        }

        private string Key => GetCollection() + "/" + _InstanceId;

        public void Save()
        {
            SaveLocal();
        }

        public void SaveLocal()
        {
            // JsonUtility skips the private instance id, so only T's serializable fields are
            // stored.
            PlayerPrefs.SetString(Key, JsonUtility.ToJson(this));
            // Writes the entry to disk now rather than waiting for the app to quit.
            PlayerPrefs.Save();
        }

        public string GetCollection()
        {
            return typeof(T).FullName;
        }

        public string GetInstanceId()
        {
            return _InstanceId;
        }

        public bool CheckEqualGeneric(IPersistentData persistentData)
        {
            // The instance id takes no part in the comparison.
            return persistentData is T other && JsonUtility.ToJson(other) == JsonUtility.ToJson(this);
        }

        public void SetInstanceId(string instanceId)
        {
            _InstanceId = instanceId;
        }
    }
}
