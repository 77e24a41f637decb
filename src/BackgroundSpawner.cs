/*
 * Scatters twenty background objects once, when the scene starts. Each one gets a random prefab
 * from backObjects, a random position inside the X and Y bounds, and a random Z rotation.
 */
using UnityEngine;

public class BackgroundSpawner : MonoBehaviour
{
    public GameObject[] backObjects;
    public int XaxisMin;
    public int XaxisMax;
    public int YaxisMin;
    public int YaxisMax;

    private int randomObject;
    private float randomAxeX;
    private float randomAxeY;
    private float randomAngle;

    // Start is called before the first frame update
    void Start()
    {
        for(int x = 0; x < 20; x++)
        {
            randomObject = Random.Range(0, backObjects.Length);
            // The bounds are ints, so the int overload runs: XaxisMax and YaxisMax are never
            // reached and positions land on whole units.
            randomAxeX = Random.Range(XaxisMin, XaxisMax);
            randomAxeY = Random.Range(YaxisMin, YaxisMax);
            randomAngle = Random.Range(0, 180);

            Instantiate(backObjects[randomObject], new Vector2(randomAxeX, randomAxeY), Quaternion.Euler(0, 0, randomAngle));
        }
        

    }
}
