using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// Puts the object and everything below it on the named layer.
    /// </summary>
    public static void ChangeLayersRecursively(this GameObject gameObject, string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);
        foreach (Transform t in gameObject.GetComponentsInChildren<Transform>(true))
            t.gameObject.layer = layer;
    }
}
