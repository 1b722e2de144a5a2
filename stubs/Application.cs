// Stand-in for Silverlight's Application.GetResourceStream and StreamResourceInfo, for the tests on
// .NET: a relative path opens that file under the test's output folder, where the app's res/ files
// are copied.
using System.IO;
using System.Windows.Resources;

namespace System.Windows
{
    public class Application
    {
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = Path.Combine(AppContext.BaseDirectory, uriResource.OriginalString);
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path)) : null;
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}
