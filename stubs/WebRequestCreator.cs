// Stand-in for Silverlight's WebRequestCreator, for the tests on .NET: BrowserHttp hands each
// request on to .NET's own HTTP stack.
namespace System.Net.Browser
{
    public static class WebRequestCreator
    {
        public static IWebRequestCreate BrowserHttp { get; } = new HttpCreator();

        private sealed class HttpCreator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                return WebRequest.CreateHttp(uri);
            }
        }
    }
}
