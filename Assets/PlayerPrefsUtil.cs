using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Objects kept in PlayerPrefs as JSON text, each under its key.
/// </summary>
public static class PlayerPrefsUtil
{
    /// <summary>
    /// Null when nothing is stored under the key.
    /// </summary>
    public static T GetObject<T>(string key) where T : class
    {
        string json = PlayerPrefs.GetString(key, "");
        return json.Length > 0 ? JsonConvert.DeserializeObject<T>(json) : null;
    }

    public static void SetObject(string key, object value)
    {
        PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
        PlayerPrefs.Save();
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }
}
