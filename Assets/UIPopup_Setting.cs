/// <summary>
/// The settings popup.
/// </summary>
public class UIPopup_Setting : UIPopup
{
}
