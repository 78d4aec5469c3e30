/// <summary>
/// The game's tables as the stage screens read them; TableManager holds the tables themselves.
/// </summary>
public static partial class Table
{
}
