/*
 * Reacts when this object's particles hit a "wall". The first hit paints the wall's Image a shade
 * between its colorChange.wallColor and black, set by distance. Update then fades that wall to
 * black.
 */
using UnityEngine;

public class collisionDetect : MonoBehaviour
{
    /// <summary>
    /// скрипт для смены цвета партиклов и стен  в зависимости от расстояния между ними 
    /// </summary>
    public ParticleSystem ps;
    public ParticleCollisionEvent[] collisionEvents;
   

    private bool fading=false;
    private GameObject obCollision;
    private float startTime;
    private float maxtimevalue=1f;

    [SerializeField] private Color blockColor = Color.red;
    [SerializeField] public float maxColorRange = 10f;
    [SerializeField] public float speedColor = 4f;

    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        collisionEvents = new ParticleCollisionEvent[100];
    }



    void Update()
    {
        
        // Only one wall fades at a time; fading blocks new hits until the fade finishes.
        if (fading && obCollision.tag == "wall"  )
        {
            // startTime is set at the hit, so this is the time since the wall was struck.
            float lerpTime = Time.time-startTime;
          
            // With speedColor 4 the ratio reaches 1 four seconds after the hit. At that point it
            // snaps to black and accepts new hits.
            obCollision.GetComponent<UnityEngine.UI.Image>().color =Color.Lerp(blockColor, Color.black,( lerpTime/speedColor) );
            if ((lerpTime / speedColor) >= maxtimevalue)
            {
                fading = false;
                obCollision.GetComponent<UnityEngine.UI.Image>().color = Color.black;
            }
            
           
        }
    }

    private void OnParticleCollision(GameObject other)
    {


        // The count returned limits the loop, so stale entries in the reused array are skipped.
        int numCollisionEvents = ps.GetCollisionEvents(other, collisionEvents);
        for (int i = 0; i < numCollisionEvents; i++)
        {
            
            GameObject struck = collisionEvents[i].colliderComponent.gameObject;
            if (struck.tag == "wall"&&!fading)
            {
                obCollision = struck;
                fading = true;

                startTime = Time.time;
                float distance = Vector2.Distance(transform.position, obCollision.transform.position);
                colorChange objectColor = obCollision.GetComponent<colorChange>();
                // At distance 5 with maxColorRange 10, k is 0.5 and the wall starts halfway to
                // black. Walls farther away than maxColorRange start fully black.
                blockColor =  Color.Lerp(objectColor.wallColor, Color.black , GetKToColor(distance));
                obCollision.GetComponent<UnityEngine.UI.Image>().color = blockColor;
            }
            




        }
    }
    private float GetKToColor(float dist)
    {
        // The ratio is clamped to the 0 to 1 range that Color.Lerp expects.
        float k = dist / maxColorRange;
        if (k > 1f)
            k = 1f;
        if (k < 0f)
            k = 0f;

        return k;
    }

}
