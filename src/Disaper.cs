using UnityEngine;

/// <summary>
/// Removes its object 12 seconds after it appears.
/// </summary>
public class Disaper : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Measured from Start, so fixed for each spawned object.
        Destroy(gameObject, 12f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
