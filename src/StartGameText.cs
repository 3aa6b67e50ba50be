using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Space loads the next scene in build order; Escape quits.
/// </summary>
public class StartGameText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            Debug.Log("dsfsdfds");
            // On the last scene in the build list this index has no scene to load.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

    }
 
}
