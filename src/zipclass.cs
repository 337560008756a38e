using System.IO;
using System.IO.Compression;

/// <summary>
/// Zips a folder, the folder's own name included, so extracting the zip brings the folder back.
/// </summary>
public class zipclass
{
    public void ZipDerctory(string sourceDir, string zipFile)
    {
        if (File.Exists(zipFile))
        {
            File.Delete(zipFile);
        }
        ZipFile.CreateFromDirectory(sourceDir, zipFile, CompressionLevel.Optimal, true);
    }
}
