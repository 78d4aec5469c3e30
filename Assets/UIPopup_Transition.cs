/// <summary>
/// The overlay shown while one screen changes to another; no popup closes while it is up.
/// </summary>
public class UIPopup_Transition : UIPopup
{
}
