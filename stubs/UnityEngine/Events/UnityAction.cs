// Stand-in of Unity's UnityAction delegates (UnityEngine.Events): the listener types of UnityEvent.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
