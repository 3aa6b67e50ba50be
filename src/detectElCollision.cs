/*
 * When this object's particles hit a "wall", turns both the particle start colour and the wall's
 * colour back into ramp numbers. It destroys the wall when the two numbers are within 30 of each
 * other.
 */
using UnityEngine;

public class detectElCollision : MonoBehaviour
{
    public ParticleSystem ps;
    public ParticleCollisionEvent[] collisionEvents;
    private GameObject obCollision;
    // Start is called before the first frame update
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        collisionEvents = new ParticleCollisionEvent[10];

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnParticleCollision(GameObject other)
    {
        Debug.Log(other.name);

        int numCollisionEvents = ps.GetCollisionEvents(other, collisionEvents);
        for (int i = 0; i < numCollisionEvents; i++)
        {


            obCollision = collisionEvents[i].colliderComponent.gameObject;
            if (obCollision.tag == "wall" )
            {
                var main =  gameObject.GetComponent<ParticleSystem>().main;

                 // The start colour has to be one produced on the blue, green and red ramp for the
                 // conversion to give its number back.
                 float  partcolor = GetNumberByColor(main.startColor.color);
                float wallcolor =GetNumberByColor(obCollision.GetComponent<colorChange>().wallColor);


                Debug.Log("партикд "+partcolor+ " Стена "+ wallcolor);
                // The range is inclusive. A particle at 130 destroys a wall at 160 but not one at
                // 161.
                if ( partcolor>= wallcolor-30&& partcolor <= wallcolor+30)
                {
                    
                    Debug.Log("Петя Пирожок");
                    Destroy(obCollision);




                }
            }


        }
    }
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
    /// <summary>
    /// Inverts the ramp. A zero red channel means the blue-to-green half, so the number is g×255. A
    /// zero blue channel means the green-to-red half, so it is r×255+255. A wall at 300 has
    /// r=45/255 and gives back 300. Any colour with neither channel at zero returns 0.
    /// </summary>
    private float GetNumberByColor(Color color)
    {
        float number=0;
        if (color.r == 0)
        {
            number = color.g * 255;
        }
        else if (color.b == 0)
        {
            number = color.r * 255+255;
        }


        return number;
    }





}
