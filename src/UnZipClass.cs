using System.IO;
using System.IO.Compression;

/// <summary>
/// Extracts a zip. Mode 0 extracts everything into targetDir, replacing files already there;
/// mode 3 writes the zip's file (a downloaded audio clip) to targetDir + name.
/// </summary>
public class UnZipClass
{
    public void UnZipDirectory(string zipFile, string targetDir, int mode, string name)
    {
        if (mode == 3)
        {
            using (ZipArchive zip = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.Name.Length > 0)
                    {
                        entry.ExtractToFile(Path.Combine(targetDir, name), true);
                        return;
                    }
                }
            }
            return;
        }
        ZipFile.ExtractToDirectory(zipFile, targetDir, true);
    }
}
