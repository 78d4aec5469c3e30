using System;
using Firebase.Database;
using UnityEngine;

/// <summary>
/// The game's link to its Firebase server: the player's id, kept across runs, and the player's
/// gold total, stored on the server under that id.
/// </summary>
public class FirebaseManager : MonoBehaviourSingleton<FirebaseManager>
{
    private const string UuidKey = "uuid";

    public string UUID
    {
        get
        {
            if (!PlayerPrefs.HasKey(UuidKey))
                PlayerPrefs.SetString(UuidKey, Guid.NewGuid().ToString("N"));
            return PlayerPrefs.GetString(UuidKey);
        }
    }

    public void UpdateGold(int gold)
    {
        FirebaseDatabase.DefaultInstance.RootReference.Child("users").Child(UUID).Child("gold").SetValueAsync(gold);
    }
}
