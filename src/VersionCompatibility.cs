using CommonMethod;

/// <summary>
/// Which kind of project the next project load opens; "TemplateProject" when a downloaded template
/// is opened from the store.
/// </summary>
public class VersionCompatibility : Singleton<VersionCompatibility>
{
    public string mProjectType;
}
