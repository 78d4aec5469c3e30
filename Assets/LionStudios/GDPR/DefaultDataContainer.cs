/*
 * Asset that holds a default PersistentData instance and hands it out through the non-generic
 * IPersistentData interface, so callers need not know T.
 */
using UnityEngine;

namespace LionStudios.GDPR
{
    public interface IDefaultDataContainer
    {
        IPersistentData GetData();
    }

    public class DefaultDataContainer<T> : ScriptableObject, IDefaultDataContainer where T : PersistentData<T>, new()
    {
        public const          string DefaultPlayerDataPath = "DefaultPlayerData";
        public                T      data;

        public IPersistentData GetData()
        {
            return data;
        }
    }
}
