public enum UIMessageDefine
{
	SelectCharacter = 0,
	SelectRope = 1,
	SelectStuff = 2,
	EnableDebugUI = 3,
	DisableDebugUI = 4,
}

/// <summary>
/// Unset params stay 0, so a receiver cannot tell 0 from absent.
/// </summary>
public class UIMessage
{
	public UIMessageDefine messageID;
	public int param1;
	public int param2;
	public int param3;
	public int param4;
}
