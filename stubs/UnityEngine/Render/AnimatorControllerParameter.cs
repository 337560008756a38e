// Stand-in of Unity's AnimatorControllerParameter (UnityEngine): a controller parameter, by name.
namespace UnityEngine
{
    public class AnimatorControllerParameter
    {
        public string name { get; set; }
    }
}
