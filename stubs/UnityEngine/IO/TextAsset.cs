// Stand-in of Unity's TextAsset (UnityEngine): a text or binary file's contents.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(byte[] data, string name)
        {
            this.data = data ?? new byte[0];
            this.name = name;
        }

        // UTF-8, without a byte-order mark.
        public string text
        {
            get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); }
        }
    }
}
