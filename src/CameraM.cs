using UnityEngine;


/// <summary>
/// Follows the target at a capped speed per second, so fast movement leaves the camera trailing
/// behind.
/// </summary>
public class CameraM : MonoBehaviour
{
    //обьект на который смотрит камера
    public Transform tower;
    //скорость перехода 
    public float speedMoving;
    
    //слежение камеры
    // Update is called once per frame
    void Update()
    {
        //перемещение камеры к башне
        gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, tower.transform.position, speedMoving * Time.deltaTime);
        //фиксированный зум
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -10f);
    }
}
