/*
 * Component that links back to a StageCutObject through SetBase. It also exposes material, cut and
 * deactivate operations, and holds hinge, renderer and camera-target references assigned in the
 * Inspector.
 */
using UnityEngine;

public class StageCuttable : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public void SetBase(StageCutObject p)
	{
	}
	
	public Material SetMaterialInstance()
	{
		// Returns null, the default for a reference type, so callers get no Material from this
		// call.
		return default(Material);
	}
	
	public void SetMaterial(Material mat)
	{
	}
	
	public void InActive()
	{
	}
	
	public void Cut()
	{
	}
	
	public void OnTriggerEnter(Collider collider)
	{
	}
	
	[SerializeField]
	private HingeJoint joint;
	
	[SerializeField]
	private MeshRenderer renderer;
	
	[SerializeField]
	private GameObject cameraTarget;
	
	[SerializeField]
	private float lookatTime;
	
	/// <summary>
	/// Same type as the SetBase parameter; it is kept private, with no other accessor.
	/// </summary>
	private StageCutObject parent;
	
	private bool active;
}
