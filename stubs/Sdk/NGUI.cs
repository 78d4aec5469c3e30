// Stand-in for NGUI's NGUITools: AddChild puts a copy of a prefab under a parent, on its layer.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child = Object.Instantiate(prefab, parent.transform, false);
        child.layer = parent.layer;
        return child;
    }
}
