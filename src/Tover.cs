using UnityEngine;
using System.Collections;

/// <summary>
/// Turret: follows its hull, aims by keys or mouse, and fires with a random reload delay.
/// </summary>
public class Tover : MonoBehaviour
{
    //позиция корпуса
    public Transform buttom;
    //какой корпус 
    public string buttomTag;
    //скорость движения
    public float speed;
    //клавиша для поворота
    public string leftTurnButton;
    public string rightTurnButton;
    //клавиша огня
    public string fireButton;
    //время перезарядки
    public float reloadTime;
    //место выстрела
    public Transform FirePoint;
    //префаб пули
    public GameObject BulletPrefab;
    //панель реалоада
    public GameObject ReloadPanel;
    //механика мышки
    public bool isMouse = true;
    public bool isReloaded = true;


    // Start is called before the first frame update
    void Start()
    {
        // Takes the first object with buttomTag, so only one hull per tag may exist.
        buttom = GameObject.FindWithTag(buttomTag).transform;
    }

    // Update is called once per frame
    void Update()
    {
        //позиция туловища
        gameObject.transform.position = buttom.position;
        //управления клавишами
        if (isMouse == false)
        {
            if (Input.GetKey(leftTurnButton))
            {
                // Key turning runs eight times faster than speed, e.g. speed 10 gives 80 degrees
                // per second.
                gameObject.transform.Rotate(0, 0, speed * 8 * Time.deltaTime);
            }
            else if (Input.GetKey(rightTurnButton))
            {
                gameObject.transform.Rotate(0, 0, -speed * 8 * Time.deltaTime);
            }
        }
        //управление мышкой
        else if(isMouse == true)
        {
            
            var pos = Input.mousePosition;
            // Z of 10 is the distance from a camera at z -10 to the z = 0 plane.
            pos = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 10));
            var dir = pos - transform.position;
            // Atan2 measures from +X, so the turret's +X side faces the cursor.
            var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            var desiredRotation = Quaternion.Euler(0, 0, angle);
            // Slerp factor speed*deltaTime eases toward the cursor and jumps straight to it when
            // above one.
            transform.rotation = Quaternion.Slerp(transform.rotation, desiredRotation, speed * Time.deltaTime);
        }
        //выстрел с панелью реалоада и призминения перезарядки
        if (Input.GetKeyDown(fireButton) && isReloaded == true)
        {
            ReloadPanel.GetComponent<SpriteRenderer>().color = Color.black;
            Instantiate(BulletPrefab, FirePoint.transform.position, FirePoint.transform.rotation);
            StartCoroutine(reload());
        }

    }

    //сама перезарядка
    IEnumerator reload()
    {
        isReloaded = false;
        // Delay is drawn within two seconds of reloadTime, e.g. 3 gives 1 to 5; below 2 the low
        // end is negative and the wait ends at once.
        yield return new WaitForSeconds(Random.Range(reloadTime - 2, reloadTime + 2));
        isReloaded = true;
        ReloadPanel.GetComponent<SpriteRenderer>().color = Color.white;
    }
}
