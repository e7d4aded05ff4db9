// Stand-in for Unity's post-processing package (UnityEngine.Rendering.PostProcessing): a volume's profile
// keeps the settings the scripts set; nothing is rendered.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour
    {
        public PostProcessProfile profile = new PostProcessProfile();
    }

    public class PostProcessProfile : ScriptableObject
    {
        private readonly List<object> settings = new List<object>();

        public T AddSettings<T>() where T : new()
        {
            var setting = new T();
            settings.Add(setting);
            return setting;
        }

        public T GetSetting<T>()
        {
            return settings.OfType<T>().FirstOrDefault();
        }
    }

    public class ParameterOverride<T>
    {
        public T value;
    }

    public class ColorGrading
    {
        public ParameterOverride<Color> colorFilter = new ParameterOverride<Color> { value = Color.white };
        public ParameterOverride<float> saturation = new ParameterOverride<float>();
    }
}
