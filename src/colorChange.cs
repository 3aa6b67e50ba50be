/*
 * Gives each wall a random colour on the blue, green and red ramp in Start. The collision scripts
 * read wallColor later.
 */
using UnityEngine;
using UnityEngine.UI;

public class colorChange : MonoBehaviour
{
    [SerializeField]public Color wallColor = Color.red;


    // Start is called before the first frame update
    void Start()
    {
      wallColor = GetColorByNumber(Random.Range(0f, 510f));
    }

    /// <summary>
    /// Maps 0 to 255 from blue to green and up to 510 from green to red. For example, 100 gives
    /// roughly (0, 0.39, 0.61).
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
            color.r =0f;
            color.g = number / 255;
            color.b = (255 - number) / 255;
        }
        else if (number > 255 && number <= 510)
        {
            color.r = (number-255) / 255;
            color.g = (510 - number) / 255;
            color.b = 0;
        }
        else if (number > 510)
        {
            color = Color.red;
        }


        return color;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
