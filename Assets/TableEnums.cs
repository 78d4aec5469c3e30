/// <summary>
/// How a character or rope is paid for: not sold (a stage reward), with gold or by watching an ad.
/// </summary>
public enum PriceType
{
	None = 0,
	Gold = 1,
	Ads = 2,
}

/// <summary>
/// What a stage reward gives.
/// </summary>
public enum ItemType
{
	NONE = 0,
	GOLD = 1,
	CHARACTER = 2,
	ROPE = 3,
}
