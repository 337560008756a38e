// Stand-in for the store server's template samples (the template store, AssetStoreUI): the sample
// list, each sample's icon and its zip. The list comes from catalog/samples.txt; a zip is built per
// sample from its template folder, catalog/templates/<template>/.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace StoreServer
{
    public sealed partial class Server
    {
        /// <summary>Path of the sample list (the game table's url_goods_sample).</summary>
        public const string SampleListPath = "sample/list";

        List<Sample> samples;

        sealed class Sample
        {
            public string CategoryId, SampleName, FileName, Image, Template, Url;
            public string Name { get { return FileName.Substring(0, FileName.Length - 4); } }   // without ".zip"
        }

        partial void AddSampleRoutes()
        {
            samples = ReadSamples(Path.Combine(CatalogDir, "samples.txt"));
            Route(SampleListPath, SampleList);
            RoutePrefix("sample/image/", SampleImage);
            RoutePrefix("sample/zip/", SampleZip);
        }

        /// <summary>
        /// POST showCount, currentPage, categoryId (absent: every category). Pages hold showCount
        /// samples in catalog order; a page past the last one comes back with no data.
        /// </summary>
        Reply SampleList(Request request)
        {
            int showCount = request.Int("showCount");
            int currentPage = request.Int("currentPage");
            if (showCount < 1 || currentPage < 1)
            {
                throw new HttpError(400, "showCount and currentPage start at 1");
            }
            string category = request.Field("categoryId");
            List<Sample> found = samples.Where(s => category == null || s.CategoryId == category).ToList();
            int totalPage = (found.Count + showCount - 1) / showCount;
            List<Dictionary<string, object>> data = new List<Dictionary<string, object>>();
            foreach (Sample s in found.Skip((currentPage - 1) * showCount).Take(showCount))
            {
                data.Add(new Dictionary<string, object>
                {
                    { "sampleName", s.SampleName },
                    { "image", Root + "sample/image/" + s.Name + Path.GetExtension(s.Image) },
                    { "uriPath", Root + "sample/zip/" + s.FileName },
                    { "fileName", s.FileName },
                    { "url", s.Url == null ? null : (s.Url.Contains("://") ? s.Url : Root + s.Url) },
                });
            }
            return Reply.Json(new Dictionary<string, object>
            {
                { "page", new Dictionary<string, object> { { "currentPage", currentPage }, { "totalPage", totalPage }, { "showCount", showCount } } },
                { "data", data },
            });
        }

        Sample FindSample(string name)
        {
            Sample sample = samples.FirstOrDefault(s => s.Name == name);
            if (sample == null)
            {
                throw new HttpError(404, "no sample " + name);
            }
            return sample;
        }

        /// <summary>GET sample/image/NAME.ext: the sample's icon.</summary>
        Reply SampleImage(Request request)
        {
            Sample sample = FindSample(Path.GetFileNameWithoutExtension(request.Rest));
            return Reply.File(CatalogFile("images/" + sample.Image));
        }

        /// <summary>
        /// GET sample/zip/NAME.zip: the template folder zipped under NAME/, "{name}" in file names
        /// and in .xml/.txt/.json contents replaced by NAME.
        /// </summary>
        Reply SampleZip(Request request)
        {
            Sample sample = FindSample(request.Rest.EndsWith(".zip") ? request.Rest.Substring(0, request.Rest.Length - 4) : request.Rest);
            string dir = Path.Combine(CatalogDir, "templates", sample.Template);
            if (!Directory.Exists(dir))
            {
                throw new HttpError(404, "no template " + sample.Template);
            }
            return Reply.Bytes(ZipTemplate(dir, sample.Name), sample.FileName);
        }

        public static byte[] ZipTemplate(string dir, string name)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                    {
                        string entry = name + "/" + Path.GetRelativePath(dir, file).Replace('\\', '/').Replace("{name}", name);
                        byte[] bytes = File.ReadAllBytes(file);
                        string ext = Path.GetExtension(file);
                        if (ext == ".xml" || ext == ".txt" || ext == ".json")
                        {
                            bytes = System.Text.Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("{name}", name));
                        }
                        using (Stream s = zip.CreateEntry(entry).Open())
                        {
                            s.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// samples.txt: one line per run of samples, fields split by '|':
        /// categoryId | count | sampleName | fileName | image | template | url ('-' for none).
        /// {0} in sampleName, fileName and url is the number within the run (1..count).
        /// </summary>
        static List<Sample> ReadSamples(string path)
        {
            List<Sample> list = new List<Sample>();
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split('|').Select(x => x.Trim()).ToArray();
                for (int i = 1; i <= int.Parse(f[1]); i++)
                {
                    list.Add(new Sample
                    {
                        CategoryId = f[0],
                        SampleName = string.Format(f[2], i),
                        FileName = string.Format(f[3], i),
                        Image = f[4],
                        Template = f[5],
                        Url = f[6] == "-" ? null : string.Format(f[6], i),
                    });
                }
            }
            return list;
        }
    }
}
