using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Needs a collider on this object for OnMouseDown to fire.
/// </summary>
public class OpenMainScene : MonoBehaviour
{
    //переход на основную сцену
    void OnMouseDown()
    {
        SceneManager.LoadScene("MainScene");
    }
}
