using UnityEngine;

/// <summary>
/// Plain stand-in for the game's sound player: sound is a device here, so a clip is only noted as
/// played, and only while the stored sound setting is on (0, the setting a new player has).
/// </summary>
public class SoundManager : MonoBehaviourSingleton<SoundManager>
{
    public Define.SOUNDCLIP_SPECIAL? LastPlayed { get; private set; }

    public static bool IS_SOUND_ENABLE
    {
        get { return UserDataManager.Instance.GetSoundState() == 0; }
    }

    public void PlayOneShot(Define.SOUNDCLIP_SPECIAL clip)
    {
        if (IS_SOUND_ENABLE)
            LastPlayed = clip;
    }
}
