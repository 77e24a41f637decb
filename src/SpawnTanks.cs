/*
 * Each Spawn call rolls vbr from 0 to 99. When resp is true it instantiates a hull and a turret at
 * this spawner's position and rotation: the Mouse pair on rolls below 50, the Is7 pair otherwise,
 * giving even odds.
 */
using UnityEngine;


public class SpawnTanks : MonoBehaviour
{
    public GameObject TowerMouse;
    public GameObject ButtomMouse;

    public GameObject ToverIs7;
    public GameObject ButtomIs7;

    //значения рандомного набора
    public int vbr;


    //спавнер танков
    public void Spawn(bool resp)
    {
        //случайное значение
        vbr = Random.Range(0, 100);
        
        //выбор тех или иных танков
        if (vbr < 50)
        {
            // With resp false the roll still overwrites vbr, but nothing is spawned.
            if (resp)
            {
                //спавн мышки выставляем
                Instantiate(ButtomMouse, gameObject.transform.position, gameObject.transform.rotation);
                Instantiate(TowerMouse, gameObject.transform.position, gameObject.transform.rotation);
            }
        }
        if (vbr >= 50)
        {
            if (resp)
            {
                //спавн 7 выставляем
                Instantiate(ButtomIs7, gameObject.transform.position, gameObject.transform.rotation);
                Instantiate(ToverIs7, gameObject.transform.position, gameObject.transform.rotation);
            }
        }
    }
}
