/*
 * Keeps a list of StageCuttable components and one Material as private state, alongside a public
 * FinishCut entry point.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageCutObject : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public void FinishCut()
	{
	}
	
	private List<StageCuttable> cutList;
	
	private Material material;
}
