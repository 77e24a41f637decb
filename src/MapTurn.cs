using UnityEngine;

/// <summary>
/// Places and rotates this object randomly once on start.
/// </summary>
public class MapTurn : MonoBehaviour
{
    //рандомные значения
    //поворота 
    public int randomTurn;
    //X
    public int randomPosX;
    //Y
    public int randomPosY;

    void Start()
    {
        randomGeneration();
    }

    //рандомная генерация
    public void randomGeneration()
    {
        //установка рандомных значений
        randomTurn = Random.Range(-180, 180);
        // Integer Range excludes the upper bound, giving X from -6 to 6.
        randomPosX = Random.Range(-6, 7);
        // Arguments are given high then low; the result still comes from that span, in whichever
        // order Unity handles them.
        randomPosY = Random.Range(3, -5);
        //приминение полученых значений
        gameObject.transform.rotation = new Quaternion(0, 0, randomTurn, Random.Range(-180, 180));
        gameObject.transform.position = new Vector2(randomPosX, randomPosY);
    }
}
