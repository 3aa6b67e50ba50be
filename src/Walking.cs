using System.Collections;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Leaves alternating left and right footprints with sounds once a second while the left button is
/// held.
/// </summary>
public class Walking : MonoBehaviour
{
    


    public Transform prefabStepLeft;

    public Transform prefabStepRight;

    public Transform prefabParticleStep;
    public float totalTimeLeft;
    public float totalTimeRight;

    public AudioClip left;
    public AudioClip right;
    public AudioSource AudioSRC;
    int countStep;
    bool stepping;
    Transform lastStep;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // stepping stops a second Step coroutine starting while one is running.
        if (Input.GetMouseButtonDown(0) && stepping == false)
        {
            stepping = true;
            StartCoroutine("Step");
        }
        // On release a final print goes down at the last print's position, so lastStep must be
        // set already.
        if (Input.GetMouseButtonUp(0) && stepping == true)
        {
            stepping = false;
            StopAllCoroutines();
            // Even counts give left and odd counts right; countStep is never reset, so the order
            // carries on between walks.
            if (countStep % 2 == 0)
            {
                Instantiate(prefabStepLeft, lastStep.position, GetComponent<Transform>().rotation);
                AudioSRC.PlayOneShot(left);
            }
            else if (countStep % 2 > 0)
            {
                Instantiate(prefabStepRight, lastStep.position, GetComponent<Transform>().rotation);
                AudioSRC.PlayOneShot(right);
            }


        }
    }
    IEnumerator Step()
    {

        while (stepping == true)
        {
            if (countStep % 2 == 0)
            {
                lastStep = Instantiate(prefabStepLeft, GetComponent<Transform>().position, GetComponent<Transform>().rotation);
                AudioSRC.PlayOneShot(left);
            }
            else if (countStep % 2 > 0)
            {
                lastStep = Instantiate(prefabStepRight, GetComponent<Transform>().position, GetComponent<Transform>().rotation);
                AudioSRC.PlayOneShot(right);
            }
            // Dust particles sit 5 in front on z.
            Instantiate(prefabParticleStep, GetComponent<Transform>().position + new Vector3(0f, 0f, -5), prefabParticleStep.rotation);
            countStep++;

            // Release stops this loop in Update, so no step follows it.
            yield return new WaitForSeconds(1f);

        }
        yield break;

    }



}
