// A plain stand-in for Unity's engine API: the UI image the walls are drawn with.
namespace UnityEngine.UI;

public class Image : Component
{
    public Color color;
}
