using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Pause menu and round controller: toggles the panel, copies key fields into tank scripts, and
/// respawns both tanks.
/// </summary>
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
    public bool isRespawn = true;

    /// <summary>
    /// Start respawns because isRespawn begins true, spawning both tanks for the first round.
    /// </summary>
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
            movementScriptP1.forwardButton = p1forward.text;
            movementScriptP1.backButton = p1backward.text;
            movementScriptP1.leftButton = p1left.text;
            movementScriptP1.rightButton = p1right.text;
            movementScriptP1.stopButton = p1stop.text;
            //все тоже самое
            towerScriptP1.rightTurnButton = p1towerRight.text;
            towerScriptP1.leftTurnButton = p1towerLeft.text;
            towerScriptP1.fireButton = p1shoot.text;
            //все тоже
            movementScriptP2.forwardButton = p2forward.text;
            movementScriptP2.backButton = p2backward.text;
            movementScriptP2.leftButton = p2left.text;
            movementScriptP2.rightButton = p2right.text;
            movementScriptP2.stopButton = p2stop.text;
            //все тоже
            towerScriptP2.rightTurnButton = p2towerRight.text;
            towerScriptP2.leftTurnButton = p2towerLeft.text;
            towerScriptP2.fireButton = p2shoot.text;
        }
        //рестарт
        if (isRespawn == true)
        {
            // Respawn is run the frame after Movement sets the flag, after the Destroy calls from
            // that hit.
            Respawn();
        }
    }

    //респавн игроков и вызов спавнерав
    public void Respawn()
    {
        // Spawns run before the lookups below so FindWithTag can find the new tanks' tags.
        P1Spawn.GetComponent<SpawnTanks>().Spawn(isRespawn);
        P2Spawn.GetComponent<SpawnTanks>().Spawn(isRespawn);
        Ui.SetActive(isPaused);

        p1Tover = GameObject.FindWithTag("P1Tower");
        p1Buttom = GameObject.FindWithTag("P1Buttom");
        p2Tover = GameObject.FindWithTag("P2Tower");
        p2Buttom = GameObject.FindWithTag("P2Buttom");

        // Each spawned prefab must carry the matching P1/P2 tags or these lookups return null.
        movementScriptP1 = p1Buttom.GetComponent<Movement>();
        movementScriptP2 = p2Buttom.GetComponent<Movement>();

        towerScriptP1 = p1Tover.GetComponent<Tover>();
        towerScriptP2 = p2Tover.GetComponent<Tover>();

        // Cleared last, so a failure above leaves the flag set and the respawn is retried every
        // frame.
        isRespawn = false;
    }

    //перезагузка
    public void RestartButton()
    {
        SceneManager.LoadScene("MainScene");
    }
}
