/*
 * Keeps one manager, player and UI canvas alive across scene loads. The first instance marks all
 * three to survive, while any later instance, such as one in a reloaded scene, destroys itself
 * with its own player and canvas. switchScenes loads build indices 0 to 3 and ignores any other
 * value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MySceneManager : MonoBehaviour {

    public GameObject Player;
    public GameObject Canvas;
    static MySceneManager Instance;

    void Start()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            Destroy(Player);
            Destroy(Canvas);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(Player);
            DontDestroyOnLoad(Canvas);
            Instance = this;
        }
    }

    public void switchScenes(int sceneIndex)
    {
        switch (sceneIndex)
        {
            case 0:  //menu
                SceneManager.LoadScene(0);
                break;
            case 1: //Three Stooge world
                SceneManager.LoadScene(1);
                break;
            case 2: //Boss room
                SceneManager.LoadScene(2);
                break;
            case 3: //Credits
                SceneManager.LoadScene(3);
                break;
            default:  //default
                break;
        }
    }
}
