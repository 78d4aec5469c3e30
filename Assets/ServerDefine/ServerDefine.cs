namespace ServerDefine
{
	/// <summary>
	/// The settings kept in UserEtcInfo, in the order of UserEtcInfo.arrStateInfo.
	/// </summary>
	public enum EtcState
	{
		BGM = 0,
		NOTIFICATION = 1,
		GET_REVIEW = 2,
		GET_VIB = 3,
		REMOVE_ADS = 4,
		BUY_ALLINONE = 5,
	}
}
