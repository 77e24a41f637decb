/*
 * Drives one tank hull from named keys that Pause can rewrite, counts bullet hits against armor
 * and then health, and handles a kill. A kill credits the opposite player's score label, removes
 * both tanks and sets pause.isRespawn, which makes Pause.Update call Respawn for a fresh pair.
 * Scores live in the tagged Text labels rather than in this object, so each new hull reads them
 * back in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Movement : MonoBehaviour
{
    //клавиши для работы корпуса танка
    public string buttomTag;
    public string forwardButton;
    public string backButton;
    public string rightButton;
    public string leftButton;
    public string stopButton;
    //скорость поступательного движения
    public float force;
    //скорость разворота корпуса танка
    public float speedRotation;
    //компонентов движения
    public Rigidbody2D rb;
    //хп игрока
    public int armor;
    public int health;
    //звук выстрела
    public GameObject shootPref;
    //префаб уничтожения
    public GameObject deathTankPref;
    //клас паузы
    private Pause pause;

    //переменные счета
    private int score1P;
    private int score2P;
    
    // Start is called before the first frame update
    void Start()
    {
        // The tag set here decides which score label the death branch credits: P1Buttom credits
        // player 2 and P2Buttom credits player 1.
        gameObject.tag = buttomTag;
        //подключения компонентов
        rb = GetComponent<Rigidbody2D>();
        // Needs a Pause component on the object tagged MainCamera; the death branch writes its
        // isRespawn flag.
        pause = GameObject.FindWithTag("MainCamera").GetComponent<Pause>();
        //счет продолжается с табло
        score1P = int.Parse(GameObject.FindWithTag("Score1P").GetComponent<Text>().text);
        score2P = int.Parse(GameObject.FindWithTag("Score2P").GetComponent<Text>().text);
    }

    // Обновление позиции танка
    void Update()
    {
        //передвижения вокруг своей оси
        if (Input.GetKey(forwardButton))
        {
           
            // Forward, back and stop form one chain, so forward wins if several keys are held, and
            // stop only acts when neither forward nor back is held.
            rb.AddForce(gameObject.transform.up * force);
           
        }
        else if (Input.GetKey(backButton))
        {
           
            rb.AddForce(-gameObject.transform.up * force);
           
        }
        else if (Input.GetKey(stopButton))
        {
           
            // Stop zeroes the linear velocity at once instead of braking over several frames.
            rb.velocity = Vector2.zero;
            
        }


        // разворот 
        if (Input.GetKey(rightButton) )
        {
            //поворот
            gameObject.transform.Rotate(Vector3.back * speedRotation);            
        }
        else if (Input.GetKey(leftButton))
        {
            //поворот
            gameObject.transform.Rotate(Vector3.forward * speedRotation);
        }
    }

    //столкновение
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //работа с пулей врага
        if (collision.gameObject.tag == "Bullet")
        {
            //спавн звука
            Instantiate(shootPref, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
            //потеря брони
            armor -= 1;
            //респавн
            if (armor <= 0 && health > 0)
            {
                // armor is not restored, so once it reaches 0 every later hit also costs health.
                // Example with armor 1 and health 1: the first hit leaves armor 0 and health 0,
                // and the second hit (armor -1) reaches the death branch.
                health -= 1;
            }
            else if(armor <= 0 && health <= 0)
            {
                //фраги
                if (score1P >= 5 || score2P >= 5)
                {
                    // The check uses the scores from before this death's increment, so with 5
                    // already on a label the next kill reloads MainScene. The rest of the branch
                    // still runs in this call.
                    SceneManager.LoadScene("MainScene");
                }

                if (gameObject.tag == "P1Buttom")
                {
                    score2P++;
                    GameObject.FindWithTag("Score2P").GetComponent<Text>().text = score2P.ToString();
                }
                else if (gameObject.tag == "P2Buttom")
                {
                    score1P++;
                    GameObject.FindWithTag("Score1P").GetComponent<Text>().text = score1P.ToString();
                }

                //спавн взрыва
                Instantiate(deathTankPref, gameObject.transform.position, new Quaternion(0, 0, gameObject.transform.rotation.z, 1));
                //уничтожение танка игрока 1
                Destroy(GameObject.FindWithTag("P1Tower"));
                // Both tanks are destroyed, not only the one that was hit, so every round restarts
                // from both spawners.
                Destroy(GameObject.FindWithTag("P1Buttom"));
                //уничтожение танка игрока 2
                Destroy(GameObject.FindWithTag("P2Tower"));
                Destroy(GameObject.FindWithTag("P2Buttom"));
                // постановка на респавн
                pause.isRespawn = true;
            }
        }
        
    }
    
}
