public partial class UserDataManager
{
    /// <summary>
    /// The stuff inventory's gold production. The saved progress holds no rate or win count, so
    /// both stay 0, the first row of the chain gold table.
    /// </summary>
    public readonly UserInvenInfo invenInfo = new UserInvenInfo();
}

public class UserInvenInfo
{
    public int productionRate;
    public int winCount;
}
