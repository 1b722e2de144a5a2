// Stand-in for Windows Phone's System.Net.HttpUtility, for the tests on .NET: hands on to
// WebUtility.
namespace System.Net
{
    public static class HttpUtility
    {
        public static string UrlEncode(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public static string UrlDecode(string s)
        {
            return WebUtility.UrlDecode(s);
        }
    }
}
