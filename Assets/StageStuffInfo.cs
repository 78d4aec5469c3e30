/*
 * Pairs a prefab with its UI sprite; Serializable lets Unity save and edit it as a field.
 */
using System;
using UnityEngine;

[Serializable]
public class StageStuffInfo
{
	public GameObject prefab;
	public Sprite uiImage;
}
