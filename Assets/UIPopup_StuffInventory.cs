/// <summary>
/// The stuff collected on the stages.
/// </summary>
public class UIPopup_StuffInventory : UIPopup
{
	public void Open()
	{
	}
}
