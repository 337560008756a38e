// Stand-in of Unity's ToggleGroup (UnityEngine.UI): of the active toggles naming it as group, at most one is on.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class ToggleGroup : MonoBehaviour
    {
        // The active, enabled toggles of the scene whose group is this one.
        private List<Toggle> Members()
        {
            var members = new List<Toggle>();
            foreach (var root in Engine.RootObjects())
            {
                if (root.activeSelf)
                {
                    foreach (var toggle in root.GetComponentsInChildren<Toggle>())
                    {
                        if (toggle.group == this && toggle.enabled)
                        {
                            members.Add(toggle);
                        }
                    }
                }
            }
            return members;
        }

        internal bool AnyOtherOn(Toggle toggle)
        {
            return Members().Exists(t => t != toggle && t.isOn);
        }

        internal void SwitchOthersOff(Toggle toggle)
        {
            foreach (var t in Members())
            {
                if (t != toggle)
                {
                    t.isOn = false;
                }
            }
        }
    }
}
