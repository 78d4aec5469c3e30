using System.Linq;

/// <summary>
/// The player's progress in the rows that the inventory reads, made from UserDataManager, and the
/// purchase checks of the reward popups.
/// </summary>
public class PlayerData
{
	/// <summary>
	/// A row per character and per rope of the tables: [0] its number, [1] 1 when unlocked for the
	/// player to take, [2] 0, [3] flags: 1 when unlocked or owned (no lock shown), 2 when owned (no
	/// price shown). Skin rows would be [0] skin number, [2] character number, [5] flags with 4
	/// for the skin worn; no skin is owned.
	/// </summary>
	public SaveInfo GetSaveInfo()
	{
		UserDataManager user = UserDataManager.Instance;
		return new SaveInfo
		{
			characters = TableManager.Instance.characterList.Keys
				.Select(no => Row(no, user.IsUnlockCharacter(no), user.IsCharacter(no))).ToArray(),
			ropes = TableManager.Instance.ropeList.Keys
				.Select(no => Row(no, user.IsUnlockWeb(no), user.IsWeb(no))).ToArray(),
			skins = new long[0][],
			moneyInventory = new MoneyInventory { gold = user.Gold },
		};
	}

	private static int[] Row(int no, bool unlocked, bool owned)
	{
		return new[] { no, unlocked ? 1 : 0, 0, (unlocked || owned ? 1 : 0) | (owned ? 2 : 0) };
	}

	/// <summary>
	/// Takes the price of a character sold for gold when the gold is there, or has a rewarded video
	/// watched for one sold for ads; a character sold for neither is not bought here.
	/// </summary>
	public bool IsBuyCharacter(Table_CharacterInfo info)
	{
		return IsBuy(info.IsBuyGold, info.IsBuyAds, info.price);
	}

	public bool IsBuyRope(Table_RopeInfo info)
	{
		return IsBuy(info.IsBuyGold, info.IsBuyAds, info.price);
	}

	private static bool IsBuy(bool gold, bool ads, int price)
	{
		if (ads)
		{
			bool watched = false;
			ADManager.Instance.ConfirmShowRewardedVideo(delegate { watched = true; });
			return watched;
		}
		if (!gold || UserDataManager.Instance.Gold < price)
			return false;
		UserDataManager.Instance.UseGold(price);
		return true;
	}
}

public class SaveInfo
{
	public int[][] characters;
	public int[][] ropes;
	public long[][] skins;
	public MoneyInventory moneyInventory;
}

public class MoneyInventory
{
	public long gold;
}
