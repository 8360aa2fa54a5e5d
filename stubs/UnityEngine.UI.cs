// A plain stand-in for Unity's UI (UnityEngine.UI): only the members that the game's scripts use.
namespace UnityEngine.UI
{
  public class Text : Component
  {
    public string text = "";
    public Color color;
  }

  public class Image : Component
  {
    public Color color = Color.black;
  }

  public class Slider : Component
  {
    public float value;
  }
}
