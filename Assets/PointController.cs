using UnityEngine;

/// <summary>
/// The pointer that shows the player where to tap.
/// </summary>
public static class PointController
{
	/// <summary>
	/// What the pointer points at; null while it is off.
	/// </summary>
	public static Transform Target { get; private set; }

	public static void ActivePointer(Transform target)
	{
		Target = target;
	}

	public static void OffPointer()
	{
		Target = null;
	}
}
