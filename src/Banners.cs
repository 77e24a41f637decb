using UnityEngine;
using System.Collections;


/// <summary>
/// Moves by a fixed step each frame until time seconds pass, then stops.
/// </summary>
public class Banners : MonoBehaviour
{
    //движение в одну сторону
    public Vector3 move;
    //остановка движения
    public bool isMove = true;
    //время до остановки движения
    public float time;
    //скорость
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Stop());
    }

    // Update is called once per frame
    void Update()
    {
        //движение 
        if (isMove)
        {
            // Not scaled by deltaTime, so distance travelled depends on frame rate.
            gameObject.transform.Translate(move * speed);
        }
    }

    IEnumerator Stop()
    {
        yield return new WaitForSeconds(time);
        isMove = false;
    }
}
