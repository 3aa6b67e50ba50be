/*
 * Hides ob at start and shows it once 16 seconds have passed. The coroutine keeps re-showing it
 * every 16 seconds after that. Escape calls Application.Quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnPressToStart : MonoBehaviour
{
    public GameObject ob;
    // Start is called before the first frame update
    void Start()
    {
        ob.SetActive(false);
        StartCoroutine(Timer(16f));
    }

    // Update is called once per frame
    void Update()
    {


        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
            ob.SetActive(false);
        }
    }
    
    private IEnumerator Timer(float time)
    {
        YieldInstruction YieldWaitInstruction = new WaitForSeconds(time);
        while (true)
        {


            
            yield return YieldWaitInstruction;
            // This repeats, so ob comes back even if it is hidden again.
            ob.SetActive(true);
        }
    }

}
