// Stand-in for the store server's goods (the goods store, EnvironmentObjUI and DataBase): the
// category tree, the goods list of a subcategory, product details, product icons and zips. All of it
// comes from catalog/goods.txt; a product's zip is built from its line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace StoreServer
{
    public sealed partial class Server
    {
        List<string[]> categories;          // parentId, parentName, id, name, tags
        List<Product> products;

        sealed class Product
        {
            public string Id, CategoryId, Name, FileName, Image, EnumType, Animation, Type, PriceType;
            public double Price;
            public double? Rebate, RebateVip;
            public string[] BoughtBy;
            public string Base { get { return FileName.Substring(0, FileName.Length - 4); } }   // without ".zip"
        }

        partial void AddGoodsRoutes()
        {
            ReadGoods(Path.Combine(CatalogDir, "goods.txt"));
            Route("goods/tree", GoodsTree);
            Route("goods/category", GoodsList);
            Route("goods/product", GoodsProduct);
            RoutePrefix("goods/image/", r => Reply.File(CatalogFile("images/" + FindProduct(Path.GetFileNameWithoutExtension(r.Rest)).Image)));
            RoutePrefix("goods/zip/", GoodsZip);
        }

        /// <summary>The categories: data[] of { categoryName, categoryId, children[] of { categoryName, categoryId, labels[] } }.</summary>
        Reply GoodsTree(Request request)
        {
            var data = categories.GroupBy(c => c[0]).Select(g => new Dictionary<string, object>
            {
                { "categoryName", g.First()[1] },
                { "categoryId", g.Key },
                { "children", g.Select(c => new Dictionary<string, object>
                    {
                        { "categoryName", c[3] }, { "categoryId", c[2] }, { "labels", c[4] == "-" ? new string[0] : c[4].Split(',') },
                    }).ToList() },
            }).ToList();
            return Reply.Json(new Dictionary<string, object> { { "data", data } });
        }

        /// <summary>
        /// POST categoryId (absent: all), animation (absent: all), type (1 MR, 2 AR), currentPage,
        /// userId, showCount. Pages of showCount products in catalog order; state "1" when the user
        /// bought the product.
        /// </summary>
        Reply GoodsList(Request request)
        {
            int showCount = request.Int("showCount");
            int currentPage = request.Int("currentPage");
            if (showCount < 1 || currentPage < 1)
            {
                throw new HttpError(400, "showCount and currentPage start at 1");
            }
            string category = request.Field("categoryId"), animation = request.Field("animation"), type = request.Field("type");
            List<Product> found = products.Where(p => (category == null || p.CategoryId == category)
                && (animation == null || p.Animation == animation) && (type == null || p.Type == "0" || p.Type == type)).ToList();
            var data = found.Skip((currentPage - 1) * showCount).Take(showCount).Select(p => new Dictionary<string, object>
            {
                { "image", Root + "goods/image/" + p.Id + Path.GetExtension(p.Image) },
                { "productName", p.Name },
                { "productId", p.Id },
                { "state", State(p, request) },
            }).ToList();
            return Reply.Json(new Dictionary<string, object>
            {
                { "page", new Dictionary<string, object> { { "currentPage", currentPage }, { "totalPage", (found.Count + showCount - 1) / showCount }, { "showCount", showCount } } },
                { "data", data },
            });
        }

        /// <summary>POST productId, userId: the product's details; rebateActivity null when it has no rebate.</summary>
        Reply GoodsProduct(Request request)
        {
            Product p = FindProduct(request.Field("productId"));
            object rebate = null;
            if (p.Rebate != null || p.RebateVip != null)
            {
                rebate = new Dictionary<string, object>
                {
                    { "isStart", p.Rebate != null ? 1 : 0 }, { "rebate", p.Rebate ?? 1 },
                    { "isStartvip", p.RebateVip != null ? 1 : 0 }, { "rebateVip", p.RebateVip ?? 1 },
                };
            }
            return Reply.Json(new Dictionary<string, object>
            {
                { "data", new Dictionary<string, object>
                    {
                        { "uriPath", Root + "goods/zip/" + p.FileName }, { "productName", p.Name }, { "productId", p.Id },
                        { "price", p.Price }, { "priceType", p.PriceType }, { "state", State(p, request) }, { "rebateActivity", rebate },
                        { "fileName", p.FileName }, { "enumType", p.EnumType }, { "animation", p.Animation },
                    } },
            });
        }

        static string State(Product p, Request request)
        {
            string user = request.Field("userId");
            return !string.IsNullOrEmpty(user) && p.BoughtBy.Contains(user) ? "1" : "0";
        }

        Product FindProduct(string id)
        {
            Product product = products.FirstOrDefault(p => p.Id == id);
            if (product == null)
            {
                throw new HttpError(404, "no product " + id);
            }
            return product;
        }

        /// <summary>
        /// GET goods/zip/FILE.zip: what the product unpacks to, by enumType: 1 a model folder NAME/
        /// (NAME.fbx, or NAME.assetbundle when animated), 2 a particle folder NAME/NAME.prefab,
        /// 3 NAME.png (its icon), 4 NAME.mp4, 5 NAME.mp3 (media files say their length in seconds).
        /// </summary>
        Reply GoodsZip(Request request)
        {
            Product p = products.FirstOrDefault(x => x.FileName == request.Rest);
            if (p == null)
            {
                throw new HttpError(404, "no product file " + request.Rest);
            }
            string n = p.Base;
            string entry;
            byte[] bytes = Encoding.UTF8.GetBytes(p.Name + " " + p.Id);
            switch (p.EnumType)
            {
                case "1": entry = n + "/" + n + (p.Animation == "1" ? ".assetbundle" : ".fbx"); break;
                case "2": entry = n + "/" + n + ".prefab"; break;
                case "3": entry = n + ".png"; bytes = File.ReadAllBytes(CatalogFile("images/" + p.Image)); break;
                case "4": entry = n + ".mp4"; bytes = Encoding.UTF8.GetBytes("duration=5"); break;
                default: entry = n + ".mp3"; bytes = Encoding.UTF8.GetBytes("duration=3"); break;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create))
                using (Stream s = zip.CreateEntry(entry).Open())
                {
                    s.Write(bytes, 0, bytes.Length);
                }
                return Reply.Bytes(stream.ToArray(), p.FileName);
            }
        }

        /// <summary>
        /// goods.txt, fields split by '|'. "C | parentId | parentName | id | name | tags" adds a
        /// subcategory; "P | categoryId | count | name | fileName | image | enumType | animation | type |
        /// priceType | price | rebate | rebateVip | boughtBy" adds a run of products ('-' for none,
        /// {0} the number within the run); their ids are the category id and a 3-digit number.
        /// </summary>
        void ReadGoods(string path)
        {
            categories = new List<string[]>();
            products = new List<Product>();
            Func<string, double?> num = s => s == "-" ? (double?)null : double.Parse(s, CultureInfo.InvariantCulture);
            foreach (string line in File.ReadAllLines(path).Where(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith("#")))
            {
                string[] f = line.Split('|').Select(x => x.Trim()).ToArray();
                if (f[0] == "C")
                {
                    categories.Add(f.Skip(1).ToArray());
                    continue;
                }
                for (int i = 1; i <= int.Parse(f[2]); i++)
                {
                    products.Add(new Product
                    {
                        CategoryId = f[1], Id = f[1] + (products.Count(p => p.CategoryId == f[1]) + 1).ToString("000"),
                        Name = string.Format(f[3], i), FileName = string.Format(f[4], i), Image = f[5], EnumType = f[6], Animation = f[7],
                        Type = f[8], PriceType = f[9], Price = num(f[10]).Value, Rebate = num(f[11]), RebateVip = num(f[12]),
                        BoughtBy = f[13] == "-" ? new string[0] : f[13].Split(','),
                    });
                }
            }
        }
    }
}
