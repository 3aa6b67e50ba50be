/*
 * Receives particle collision callbacks but does nothing with them.
 */
using UnityEngine;

public class TestSriptCollisionPart : MonoBehaviour
{
    private void OnParticleCollision(GameObject other)
    {

    }
}
