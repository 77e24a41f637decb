/*
 * Runs the pause menu, key rebinding and tank spawning for two players. Respawn spawns through
 * both SpawnTanks objects, looks up the four tank parts by tag and caches their Movement and Tover
 * scripts. Start calls Respawn once, and Update calls it again whenever Movement sets isRespawn
 * after a kill. Each Escape press toggles the panel and copies the text fields into the cached
 * scripts, so the cache must belong to the current tanks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public GameObject Ui;
    
    //клавиши управления корпуса танка
    public InputField p1forward;
    public InputField p1backward;
    public InputField p1left;
    public InputField p1right;
    //клавиши  управления башни
    public InputField p1towerLeft;
    public InputField p1towerRight;
    //управления огнем
    public InputField p1shoot;
    //управления стоп экс
    public InputField p1stop;
    //все тоже для игрока 2
    public InputField p2forward;
    public InputField p2backward;
    public InputField p2left;
    public InputField p2right;
    public InputField p2towerLeft;
    public InputField p2towerRight;
    public InputField p2shoot;
    public InputField p2stop;

    //состояние паузы
    private bool isPaused;
    //разделение танка на две части ( [ стреляет] [едет] )
    //игрок 1
    public GameObject p1Tover;
    public GameObject p1Buttom;
    //игрок 2
    public GameObject p2Tover;
    public GameObject p2Buttom;
    //скрипты танков
    private Movement movementScriptP1;
    private Movement movementScriptP2;
    private Tover towerScriptP1;
    private Tover towerScriptP2;
    
    //респавны игроков
    public GameObject P1Spawn;
    public GameObject P2Spawn;
    /// <summary>
    /// Starts true so the first Respawn, from Start, actually instantiates tanks; Respawn clears it
    /// afterwards.
    /// </summary>
    public bool isRespawn = true;

    void Start()
    {
       Respawn();
    }
    
    void Update()
    {
        //при нажатии на esc
        if (Input.GetKeyDown(KeyCode.Escape) && isRespawn == false)
        {
            //взаимодествия с панеелью
            isPaused = !isPaused;
            Ui.SetActive(isPaused);
            //копирования клавишь в переменные 
            movementScriptP1.forwardButton = Key(p1forward, movementScriptP1.forwardButton);
            movementScriptP1.backButton = Key(p1backward, movementScriptP1.backButton);
            movementScriptP1.leftButton = Key(p1left, movementScriptP1.leftButton);
            movementScriptP1.rightButton = Key(p1right, movementScriptP1.rightButton);
            movementScriptP1.stopButton = Key(p1stop, movementScriptP1.stopButton);
            //все тоже самое
            towerScriptP1.rightTurnButton = Key(p1towerRight, towerScriptP1.rightTurnButton);
            towerScriptP1.leftTurnButton = Key(p1towerLeft, towerScriptP1.leftTurnButton);
            towerScriptP1.fireButton = Key(p1shoot, towerScriptP1.fireButton);
            //все тоже
            movementScriptP2.forwardButton = Key(p2forward, movementScriptP2.forwardButton);
            movementScriptP2.backButton = Key(p2backward, movementScriptP2.backButton);
            movementScriptP2.leftButton = Key(p2left, movementScriptP2.leftButton);
            movementScriptP2.rightButton = Key(p2right, movementScriptP2.rightButton);
            movementScriptP2.stopButton = Key(p2stop, movementScriptP2.stopButton);
            //все тоже
            towerScriptP2.rightTurnButton = Key(p2towerRight, towerScriptP2.rightTurnButton);
            towerScriptP2.leftTurnButton = Key(p2towerLeft, towerScriptP2.leftTurnButton);
            towerScriptP2.fireButton = Key(p2shoot, towerScriptP2.fireButton);
        }
        //рестарт
        if (isRespawn == true)
        {
            Respawn();
        }
    }

    // A name the engine doesn't know as a key would make Input.GetKey throw every frame, so the
    // tank keeps its old key.
    string Key(InputField field, string key)
    {
        try
        {
            // The call only probes whether the name is valid; its pressed state is discarded.
            Input.GetKey(field.text);
            return field.text;
        }
        catch (System.ArgumentException)
        {
            return key;
        }
    }

    //респавн игроков и вызов спавнерав
    public void Respawn()
    {
        // Passing isRespawn means the spawners only instantiate while a respawn is pending, which
        // is true both from Start and after a kill.
        P1Spawn.GetComponent<SpawnTanks>().Spawn(isRespawn);
        P2Spawn.GetComponent<SpawnTanks>().Spawn(isRespawn);
        // Keeps the panel's visibility in step with isPaused after the new tanks appear.
        Ui.SetActive(isPaused);

        // The previous tanks were destroyed by Movement's death branch, so the parts and their
        // scripts are looked up anew on every respawn.
        p1Tover = GameObject.FindWithTag("P1Tower");
        p1Buttom = GameObject.FindWithTag("P1Buttom");
        p2Tover = GameObject.FindWithTag("P2Tower");
        p2Buttom = GameObject.FindWithTag("P2Buttom");

        movementScriptP1 = p1Buttom.GetComponent<Movement>();
        movementScriptP2 = p2Buttom.GetComponent<Movement>();

        towerScriptP1 = p1Tover.GetComponent<Tover>();
        towerScriptP2 = p2Tover.GetComponent<Tover>();

        // Clearing the flag stops Update from spawning another pair on the next frame and lets
        // Escape work again.
        isRespawn = false;
    }

    //перезагузка
    public void RestartButton()
    {
        // Reloading MainScene rebuilds the scene, so Start runs Respawn once more.
        SceneManager.LoadScene("MainScene");
    }
}
