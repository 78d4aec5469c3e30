/// <summary>
/// Short messages to the player, shown in the in-game message box.
/// </summary>
public static class UIMessageBox
{
	public static void ShowChange(string message)
	{
		UIManager.Instance.Show<UIPopup_InGameMessageBox>().OpenMessage(message, null, null);
	}
}
