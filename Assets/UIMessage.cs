public enum UIMessageDefine
{
	SelectCharacter = 0,
	SelectRope = 1,
	SelectStuff = 2,
	EnableDebugUI = 3,
	DisableDebugUI = 4,
	RemoveEnemy = 5,
	GetItem = 6,
}

/// <summary>
/// Unset params stay 0, so a receiver cannot tell 0 from absent.
/// </summary>
public class UIMessage
{
	/// <summary>
	/// The object that sent the message, such as the list item that was tapped.
	/// </summary>
	public UnityEngine.GameObject sender;
	public UIMessageDefine messageID;
	public int param1;
	public int param2;
	public int param3;
	public int param4;
}
