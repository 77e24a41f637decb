using UnityEngine;
using System.Collections;

/// <summary>
/// Pushed once along its own up axis at spawn, then replaced by a hole prefab after five seconds.
/// </summary>
public class Bullet : MonoBehaviour
{
    //физические характеристики
    public float force;
    public Rigidbody2D rb;
    public GameObject holePref;

    // Start is called before the first frame update
    void Start()
    {      
        //подключения компонентов
        rb = GetComponent<Rigidbody2D>();
        //движение
        rb.AddForce(gameObject.transform.up * force); 
        //уничтожение через 5 секунд
        StartCoroutine(destruct());
    }
    //пуля от вражеского столковения улетает дальше 
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Reflects current velocity about the bullet's up axis, not the contact normal, then adds
        // half the launch force that way.
        Vector2 vel = Vector2.Reflect(rb.velocity, gameObject.transform.up);

        rb.AddForce(vel * (force / 2));
    }

    //уничтожения пули с спавном выстрела
    IEnumerator destruct()
    {
        // Runs even if the bullet has already stopped, so every bullet lives exactly five seconds.
        yield return new WaitForSeconds(5f);
        Instantiate(holePref, gameObject.transform.position, gameObject.transform.rotation);
        Destroy(gameObject);
    }
}
