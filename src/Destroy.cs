using UnityEngine;
using System.Collections;

/// <summary>
/// Removes its object after timeToDest seconds, 45 by default.
/// </summary>
public class Destroy : MonoBehaviour
{
    public float timeToDest = 45f;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(dest());
    }

    //уничтожения объекта
    IEnumerator dest()
    {
        yield return new WaitForSeconds(timeToDest);
        Destroy(gameObject);
    }
}
