// Stand-in of Unity's UnityEvent (UnityEngine.Events): a parameterless event such as Button.onClick.
namespace UnityEngine.Events
{
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call, false);
        }

        // Host side: a handler wired in the scene; survives Instantiate and RemoveAllListeners.
        public void AddPersistentListener(UnityAction call)
        {
            AddCall(call, true);
        }

        public void Invoke()
        {
            foreach (var call in PrepareCalls())
            {
                ((UnityAction)call)();
            }
        }
    }
}
