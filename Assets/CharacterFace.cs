/*
 * Shows one face object at a time for a character. SetFace hides the previously shown object,
 * picks a random entry from the set matching the requested type, activates it and keeps it in
 * select for the next call. eDie and eSelect both draw from the die set.
 */
using UnityEngine;

public enum FaceType
{
    eNormal,
    eAttacked,
    eDie,
    eSelect
}

public class CharacterFace : MonoBehaviour
{
    [SerializeField]
    private GameObject[] normal;
    [SerializeField]
    private GameObject[] attacked;
    [SerializeField]
    private GameObject[] die;
    private GameObject select;

    private void Awake()
    {
    }

    public void SetFace(FaceType type)
    {
        switch(type)
        {
            case FaceType.eNormal:
                if (select)
                    select.SetActive(false);
                // Integer Random.Range excludes its upper bound, so with 3 faces the index is 0, 1
                // or 2. An empty array yields index 0 and the access throws.
                select = normal[Random.Range(0, normal.Length)];
                select.SetActive(true);
                break;
            case FaceType.eAttacked:
                if (select)
                    select.SetActive(false);
                select = attacked[Random.Range(0, attacked.Length)];
                select.SetActive(true);
                break;
            case FaceType.eDie:
                if (select)
                    select.SetActive(false);
                select = die[Random.Range(0, die.Length)];
                select.SetActive(true);
                break;
            case FaceType.eSelect:
                if (select)
                    select.SetActive(false);
                select = die[Random.Range(0, die.Length)];
                select.SetActive(true);
                break;
        }
    }
}
