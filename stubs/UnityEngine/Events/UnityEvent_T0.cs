// Stand-in of Unity's UnityEvent<T0> (UnityEngine.Events): the one-argument event of Toggle, Slider, InputField, Dropdown.
namespace UnityEngine.Events
{
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call, false);
        }

        // Host side: a handler wired in the scene, with the event's argument (dynamic) or without one.
        public void AddPersistentListener(UnityAction<T0> call)
        {
            AddCall(call, true);
        }

        public void AddPersistentListener(UnityAction call)
        {
            AddCall(call, true);
        }

        public void Invoke(T0 arg0)
        {
            foreach (var call in PrepareCalls())
            {
                var withArg = call as UnityAction<T0>;
                if (withArg != null)
                {
                    withArg(arg0);
                }
                else
                {
                    ((UnityAction)call)();
                }
            }
        }
    }
}
