/// <summary>
/// The home screen's state.
/// </summary>
public class UIHomeManager
{
	/// <summary>
	/// The kind of stages shown: 0 for the normal stages.
	/// </summary>
	public int Stagetype;
}
