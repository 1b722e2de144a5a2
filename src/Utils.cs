using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Resources;

namespace CalraZo
{
    /// <summary>
    /// Helpers that need no page or visual tree. The page helpers are in Utils.Pages.cs.
    /// </summary>
    public static partial class Utils
    {
        /// <summary>
        /// The pair that the app's own buy address carries, so the site serves its phone pages.
        /// </summary>
        private const string SourceFlag = "f=ios";

        public static readonly bool Develop = false;

        public static string UrlEncode(string s)
        {
            return HttpUtility.UrlEncode(s);
        }

        /// <summary>
        /// "a=1&amp;b=x%20y" gives a → 1 and b → "x y". The query is taken without its '?'.
        /// </summary>
        public static IDictionary<string, string> ParseQueryString(string query)
        {
            IDictionary<string, string> pairs = new Dictionary<string, string>();
            foreach (string pair in query.Split('&'))
            {
                if (pair.Length == 0)
                    continue;
                int pos = pair.IndexOf('=');
                if (pos < 0)
                    pairs[HttpUtility.UrlDecode(pair)] = "";
                else
                    pairs[HttpUtility.UrlDecode(pair.Substring(0, pos))] = HttpUtility.UrlDecode(pair.Substring(pos + 1));
            }
            return pairs;
        }

        public static bool ContainsSourceFlag(string url)
        {
            int pos = url.IndexOf('?');
            return pos >= 0 && Array.IndexOf(url.Substring(pos + 1).Split('&'), SourceFlag) >= 0;
        }

        public static string AppendSourceFlag(string url)
        {
            if (url.IndexOf('?') < 0)
                return url + "?" + SourceFlag;
            if (url.EndsWith("?") || url.EndsWith("&"))
                return url + SourceFlag;
            return url + "&" + SourceFlag;
        }

        /// <summary>
        /// WebBrowser.NavigateToString shows only ASCII as it is, so every other character goes as
        /// a numeric entity: "团" becomes "&amp;#22242;".
        /// </summary>
        public static string ConvertHtmlContent(string html)
        {
            StringBuilder sb = new StringBuilder(html.Length);
            foreach (char c in html)
            {
                if (c > 127)
                    sb.Append("&#").Append((int)c).Append(';');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The text of a content file of the app package, such as "res/tpl.txt"; null where there
        /// is none.
        /// </summary>
        public static string ReadResString(string path)
        {
            StreamResourceInfo info = Application.GetResourceStream(new Uri(path, UriKind.Relative));
            if (info == null)
                return null;
            using (StreamReader reader = new StreamReader(info.Stream))
            {
                return reader.ReadToEnd();
            }
        }

        public static void ProcessException(Exception ex)
        {
            Debug.WriteLine(ex.ToString());
        }

        public static string Version
        {
            get
            {
                // Assembly.GetName is not open to phone apps; the full name holds the version too.
                return new AssemblyName(typeof(Utils).Assembly.FullName).Version.ToString();
            }
        }
    }
}
