// Part of the plain stand-in for the game engine: web requests without a network.
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        // Done at once; the texture is a blank placeholder named by the URL.
        public WWW(string url)
        {
            this.url = url;
            if (string.IsNullOrEmpty(url))
            {
                error = "Empty URL";
            }
            texture = new Texture2D(8, 8) { name = url };
        }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public string error { get; private set; }
        public Texture2D texture { get; private set; }

        // Form encoding of the UTF-8 bytes: space as '+', letters, digits and -_.* kept, others %XX.
        public static string EscapeURL(string s)
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if (c == ' ')
                {
                    sb.Append('+');
                }
                else if (char.IsAsciiLetterOrDigit(c) || "-_.*".IndexOf(c) >= 0)
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append('%').Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}
