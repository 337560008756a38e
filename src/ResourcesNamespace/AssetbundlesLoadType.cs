/*
 * Names the ways an asset bundle can be loaded: from a file, a stream or memory, each plain or
 * async, or through WWW or UnityWebRequest.
 */
namespace ResourcesNamespace
{
    /// <summary>
    /// How an asset bundle is loaded.
    /// </summary>
    public enum AssetbundlesLoadType
    {
        AssetBundleLoadFromFile,
        AssetBundleLoadFromFileAsync,
        AssetBundleLoadFromStream,
        AssetBundleLoadFromStreamAsync,
        AssetBundleLoadFromMemory,
        AssetBundleLoadFromMemoryAsync,
        WWW,
        WWWLoadFromCacheOrDownload,
        UnityWebRequest
    }
}
