/*
 * Drives a right-button spell cast. A press schedules ElectSpawn half a second later, and it only
 * spawns if the button is still held. The cast flag and castColor then cycle the "spellCast"
 * particle colour each frame. On release it spawns ShootPrefab, aims the "ParticalLine" objects,
 * recolours the "Line" particles from the colour the cast reached, and restarts a coroutine that
 * clears "Line" objects over time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnElect : MonoBehaviour
{
    private float distance = 1f, timer = 2f, speed = 5f;

    public GameObject ElectPrefab;
    public GameObject ShootPrefab;
    private Vector3 spawnposition, mouseposition;
    ParticleSystem[] ps ;
    ParticleCollisionEvent[] collisionEvents;

    Vector3 mouse_pos;
    public Transform target; //Assign to the player
    Vector3 object_pos;
    float angle;

    void Start()
    {
       
    }

    private GameObject obCollision;
    private bool cast = false;
    private int castColor;

    private GameObject ObjectForDestroy;

    void Update()
    {
        
  
        if (Input.GetMouseButtonDown(1))
        {

            // A tap released within 0.5 s fails the held-button check in ElectSpawn, so nothing
            // spawns.
            Invoke("ElectSpawn", 0.5f);


        }
        
       

        if (Input.GetMouseButtonUp(1) )
        {
            cast = false;
            Instantiate(ShootPrefab, ElectPrefab.transform.position, Quaternion.identity); // создание дочернего  цсветового партикла 
            


            


            mouse_pos = Input.mousePosition;
            mouse_pos.z = -20f; //The distance between the camera and object
            object_pos = Camera.main.WorldToScreenPoint(target.position);
            mouse_pos.x = mouse_pos.x - object_pos.x;
            mouse_pos.y = mouse_pos.y - object_pos.y;
            // Negating both offsets gives the angle pointing from the cursor back toward the
            // target on screen. A cursor straight to the right of the target gives 180°.
            angle = Mathf.Atan2(-mouse_pos.y, -mouse_pos.x)  *Mathf.Rad2Deg;
            GameObject[] particles = GameObject.FindGameObjectsWithTag("ParticalLine");
            foreach (GameObject p in particles)
            {
                p.GetComponent<Transform>().rotation = Quaternion.Euler(0f, 0f, angle);

            }
            ObjectForDestroy = GameObject.FindGameObjectWithTag("Cast");
            Destroy(ObjectForDestroy, 1f);


            // Stopping first keeps a single Timer running after repeated releases.
            StopAllCoroutines();
            StartCoroutine(Timer(1.5f));
            ParticleSystem[] subps = GameObject.FindGameObjectWithTag("Line").GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem p in subps)
            {
                ParticleSystem.MainModule main = p.main;
                // castColor grows by 30 per child system. From 100, three systems get 130, 160 and
                // 190.
                main.startColor = GetColorByNumber(castColor+=30);
            }
             ps = GameObject.FindGameObjectWithTag("Line").GetComponentsInChildren<ParticleSystem>();
            collisionEvents = new ParticleCollisionEvent[10];


        }

        if (cast)
        {
            ParticleSystem SubPs = GameObject.FindGameObjectWithTag("spellCast").GetComponent<ParticleSystem>();
            ParticleSystem.MainModule main = SubPs.main;
            // castColor rises by one per frame and reaches the red end after 510 frames.
            main.startColor= GetColorByNumber(castColor++);
        }


    }

    private void ElectSpawn()
    {
        if (Input.GetMouseButton(1))
        {
            
            mouseposition = Input.mousePosition;
         // With distance 1 the point lies one unit in front of the camera. The prefab asset's own
         // position is moved there.
         spawnposition = Camera.main.ScreenToWorldPoint(new Vector3(mouseposition.x, mouseposition.y, distance));
          ElectPrefab.transform.position = spawnposition;
            Instantiate(ElectPrefab, ElectPrefab.transform.position+new Vector3(0f, 0f, -5f), Quaternion.identity);
            cast = true;
            castColor = 0;
        }


    }

    private void ElectShoot(ref Vector3 position)
    {
        
    }

    /// <summary>
    /// Maps 0 to 255 from blue to green and 255 to 510 from green to red. Other values clamp to
    /// blue or red. For example, 127.5 gives (0, 0.5, 0.5) and 382.5 gives (0.5, 0.5, 0).
    /// </summary>
    private Color GetColorByNumber(float number)
    {
        Color color = Color.blue;

        if (number < 0)
        {
            color = Color.blue;
        }
        else if (number <= 255)
        {
            color.r = 0f;
            color.g = number / 255;
            color.b = (255 - number) / 255;
        }
        else if (number > 255 && number <= 510)
        {
            color.r = (number - 255) / 255;
            color.g = (510 - number) / 255;
            color.b = 0;
        }
        else if (number > 510)
        {
            color = Color.red;
        }


        return color;
    }
    private IEnumerator Timer(float time)
    {
        YieldInstruction YieldWaitInstruction = new WaitForSeconds(time);
        // Loops until the next release restarts it or the component is disabled, removing one "Line"
        // object every 1.5 seconds.
        while (true)
        {
           

            yield return YieldWaitInstruction;
            ObjectForDestroy= GameObject.FindGameObjectWithTag("Line");
            Destroy(ObjectForDestroy, 1f);
        }
    }


}
