/// <summary>
/// The same as Singleton: one instance of T, made on first use of Instance.
/// </summary>
public class GSingleton<T> : Singleton<T> where T : class, new()
{
}
