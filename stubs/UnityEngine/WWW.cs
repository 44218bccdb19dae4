// Stand-in for the Unity engine (UnityEngine): WWW downloads, http(s) through HttpClient and
// file:// from disk. A failed download leaves the text empty. Not Unity's code.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = Fetch(url);
        }

        private static async Task<byte[]> Fetch(string url)
        {
            try
            {
                var uri = new Uri(url);
                return uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : await client.GetByteArrayAsync(uri);
            }
            catch (Exception)
            {
                return new byte[0];
            }
        }

        public bool isDone { get { return download.IsCompleted; } }

        public string text { get { return isDone ? Encoding.UTF8.GetString(download.Result) : string.Empty; } }

        /// <summary>
        /// A texture of the PNG's width and height; anything else gives Unity's 8 by 8 stand-in.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                byte[] png = isDone ? download.Result : new byte[0];
                if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return new Texture2D(8, 8);
                return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
            }
        }

        private static int BigEndian(byte[] bytes, int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }
    }
}
