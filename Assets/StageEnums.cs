/// <summary>
/// Enumerations with fixed integer values for stage items, stage goals, wall kinds, and web
/// abilities, attacks and targets.
/// </summary>
public enum StageItemType
{
	gold = 0,
}

public enum StageMode
{
	killEnemy = 0,
	getItem = 1,
}

public enum StageWallType
{
	attach = 0,
	attach_no = 1,
}

public enum WebAbility
{
	none = 0,
	attachWall = 1,
}

/// <summary>
/// Explicit values keep each member's number unchanged if members are reordered.
/// </summary>
public enum WebAttackType
{
	pull = 0,
	catchThrow = 1,
	push = 2,
	freeze = 3,
	finish = 4,
}

public enum WebTargetType
{
	none = 0,
	move = 1,
	pullEnemy = 2,
	pullObject = 3,
	getObject = 4,
	pushObject = 5,
	throwObject = 6,
}
