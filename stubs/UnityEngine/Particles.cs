// A plain stand-in for Unity's engine API: particle systems hold a colour and simulate nothing.
namespace UnityEngine;

public class ParticleSystem : Component
{
    private MinMaxGradient startColor;

    public MainModule main => new MainModule { system = this };

    // Records the one collision event of the hit being sent, if it is this system's with go.
    public int GetCollisionEvents(GameObject go, ParticleCollisionEvent[] collisionEvents)
    {
        if (Engine.collision.system != this || Engine.collision.struck != go)
        {
            return 0;
        }
        collisionEvents[0] = new ParticleCollisionEvent { colliderComponent = go.transform };
        return 1;
    }

    public struct MainModule
    {
        internal ParticleSystem system;

        public MinMaxGradient startColor
        {
            get { return system.startColor; }
            set { system.startColor = value; }
        }
    }

    public struct MinMaxGradient
    {
        public Color color;

        public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
    }
}

public struct ParticleCollisionEvent
{
    public Component colliderComponent { get; internal set; }
}
