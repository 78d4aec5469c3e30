using System.Collections.Generic;

public class Table_ActInfo
{
	public int no;
	/// <summary>
	/// Nothing here creates this list, so it stays null until assigned.
	/// </summary>
	public List<int> stageNo;
}

public class Table_CharacterInfo
{
	public int no;
	public string name;
	public int grade;
	public int ropeNo;
	public int isStageReward;
	public int unlockStageNo;
	public PriceType priceType;
	public int price;
	public int sortOrder;
	public string thumbnail;
	/// <summary>
	/// The Resources path of the character's model.
	/// </summary>
	public string prefab_spline;
	/// <summary>
	/// The skin the character first wears; 0 for none.
	/// </summary>
	public int default_skin;

	public bool IsBuyGold => priceType == PriceType.Gold;
	public bool IsBuyAds => priceType == PriceType.Ads;
}

public class Table_RopeInfo
{
	public int no;
	public string name;
	public int grade;
	public int isStageReward;
	public int unlockStageNo;
	public PriceType priceType;
	public int price;
	public int sortOrder;
	public string thumbnail;
	/// <summary>
	/// The name of the rope's picture in Resources/Image/Rope.
	/// </summary>
	public string res_rope;
	public RopeType Type;

	public bool IsBuyGold => priceType == PriceType.Gold;
	public bool IsBuyAds => priceType == PriceType.Ads;
}

public class Table_SkinInfo
{
	public int no;
	public string name;
	/// <summary>
	/// The Resources path of the model in this skin.
	/// </summary>
	public string prefab_spline;
}

public class Table_StageItemInfo
{
	public int itemNo;
	public string name;
	public string uiImage;
	public string desc;
	/// <summary>
	/// Unlike the other tables, this is a plain int, not PriceType, so comparing it with PriceType
	/// needs a cast.
	/// </summary>
	public int priceType;
	public int price;
	public int stage_no;
}

public class Table_StageRewardInfo
{
	public int no;
	public int stageProgressCount;
	public ItemType itemType;
	public int itemNo;
}

public class Table_StuffInvenInfo
{
	public int no;
	public string name;
	public int actNo;
	/// <summary>
	/// items and stageNo start null, because this class creates neither list.
	/// </summary>
	public List<int> items;
	public List<int> stageNo;
	public int rewardGold;
	public int max_level;
	public int price;
	public int group_no;
	public int material_count;
}
