/// <summary>
/// A one-time gold bonus: the amount paid and its production rate.
/// </summary>
public class ChainGoldProductionInfo
{
    public int amount;
    public float rate;
}
