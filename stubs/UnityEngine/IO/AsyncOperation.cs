// Stand-in of Unity's AsyncOperation (UnityEngine): what Resources.UnloadUnusedAssets returns;
// the stand-in finishes such operations at once.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
    }
}
