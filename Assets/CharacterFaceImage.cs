/*
 * Swaps the face texture on a character's head mesh. If no renderer is assigned, SetFace finds one
 * under Hips/head. It then sets the material's main texture to the texture of a random sprite from
 * the set for the requested type.
 */
using UnityEngine;

public enum FaceTypeImage
{
    eIdle,
    eWin,
    eDie,
    eHit
}

public class CharacterFaceImage : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer renderer;
    [SerializeField]
    private Sprite[] idle;
    [SerializeField]
    private Sprite[] die;
    [SerializeField]
    private Sprite[] win;
    [SerializeField]
    private Sprite[] hit;

    private void Awake()
    {
    }

    public void SetFace(FaceTypeImage type)
    {
        if(renderer == null)
        {
            Transform hips = transform.Find("Hips");
            renderer = hips.Find("head").GetComponentInChildren<MeshRenderer>();
        }

        switch (type)
        {
            case FaceTypeImage.eIdle:
                // Reading renderer.material gives this renderer its own material instance, so
                // other objects sharing the material keep their texture. The sprite's whole
                // texture is used, not only its rectangle.
                renderer.material.mainTexture = idle[Random.Range(0, idle.Length)].texture;
                break;
            case FaceTypeImage.eWin:
                renderer.material.mainTexture = win[Random.Range(0, win.Length)].texture;
                break;
            case FaceTypeImage.eDie:
                renderer.material.mainTexture = die[Random.Range(0, die.Length)].texture;
                break;
            case FaceTypeImage.eHit:
                renderer.material.mainTexture = hit[Random.Range(0, hit.Length)].texture;
                break;
        }
    }
}
