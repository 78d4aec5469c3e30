using System;
using System.Collections.Generic;
using UnityEngine;

public partial class StageManager
{
	/// <summary>
	/// The stages of one act, in play order.
	/// </summary>
	[Serializable]
	public class ActList
	{
		public List<GameObject> stageList;
	}
}
