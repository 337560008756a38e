// Stand-in of Unity's HideInInspector (UnityEngine): an editor attribute with no effect here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
