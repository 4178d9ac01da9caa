// A stand-in for the Unity engine's UI (not Unity's code): Text and Image only hold what is shown.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Material material;
        public float fillAmount = 1f;
    }
}
