using UnityEngine;
using System.Collections;


/// <summary>
/// Each collision while moving starts another ten-second timer; when any finishes, velocity is
/// zeroed.
/// </summary>
public class physics : MonoBehaviour
{
    public Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        //подключения rb
        rb = GetComponent<Rigidbody2D>();
    }

    //при сталкновени
    void OnCollisionEnter2D(Collision2D collision)
    {
        //если объект в движении
        if(rb.velocity.magnitude > 0)
        {
            // Several collisions mean several timers, each stopping the body at its own moment.
            StartCoroutine(Stop());
        }
    }

    //остановка через 10 секунд
    IEnumerator Stop()
    {
        yield return new WaitForSeconds(10f);
        rb.velocity = Vector2.zero;
    }
}
