namespace ResourcesNamespace
{
    /// <summary>
    /// Where ResourcesManger loads from. Resources comes first: nothing sets the field.
    /// </summary>
    public enum ResourcesType
    {
        Resources,
        Assetbundles,
        Null
    }
}
