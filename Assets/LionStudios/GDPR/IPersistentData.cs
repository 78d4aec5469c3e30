/*
 * How stored data saves itself, names its store and compares itself.
 */
namespace LionStudios.GDPR
{
	public interface IPersistentData
	{
		void SaveLocal();

		string GetCollection();

		string GetInstanceId();

		bool CheckEqualGeneric(IPersistentData persistentData);

		void SetInstanceId(string instanceId);
	}
}
