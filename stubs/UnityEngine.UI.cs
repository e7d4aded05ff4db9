// Stand-in for Unity's UI package (UnityEngine.UI): an image keeps what the scripts set on it; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float fill = 1;
        public Sprite sprite;
        public float alphaHitTestMinimumThreshold;

        public float fillAmount
        {
            get { return fill; }
            set { fill = System.Math.Clamp(value, 0, 1); }
        }
    }
}
