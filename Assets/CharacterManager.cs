/// <summary>
/// The game's characters, numbered from 0 as the character table numbers them.
/// </summary>
public class CharacterManager : MonoBehaviourSingleton<CharacterManager>
{
    public int GetCharacterCount()
    {
        return TableManager.Instance.characterList.Count;
    }
}
