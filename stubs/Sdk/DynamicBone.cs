// Stand-in for the DynamicBone asset (spring physics for bones): a component that characters
// carry; nothing is simulated.
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
}
