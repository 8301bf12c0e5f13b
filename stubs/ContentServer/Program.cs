// Stand-in for the download server that the updater fetches its files from.
// Serves each file of <folder> as /Content/<name>; 404 for a missing file.
using System.IO;
using System.Net;

namespace ContentServer
{
    class Program
    {
        static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + args[1] + "/Content/");
            listener.Start();

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string fileName = Path.Combine(args[0], Path.GetFileName(context.Request.Url.AbsolutePath));

                if (File.Exists(fileName))
                {
                    byte[] bytes = File.ReadAllBytes(fileName);
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }

                context.Response.Close();
            }
        }
    }
}
