namespace LionStudios.GDPR
{
    public partial class BribeNor
    {
        /// <summary>
        /// The user's data subject request to have their data deleted (forget me), stored on the
        /// device like the consent choices.
        /// </summary>
        public class DsarRequest : PersistentData<DsarRequest>
        {
            public bool forgetMe = false;
        }

        /// <summary>
        /// This is true when the user has asked for their data to be deleted.
        /// </summary>
        public static bool GetDsarStatus()
        {
            return DsarRequest.Singleton.forgetMe;
        }
    }
}
