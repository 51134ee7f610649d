// Stand-in for the HTTPServer library (SimpleHTTPServer) that no registry serves: serves the
// files of one folder on a port with HttpListener.
using System.IO;
using System.Net;
using System.Threading;

namespace HTTPServer
{
    public class SimpleHTTPServer
    {
        private readonly string rootDirectory;
        private readonly HttpListener listener = new HttpListener();

        public SimpleHTTPServer(string path, int port)
        {
            rootDirectory = path;
            listener.Prefixes.Add("http://+:" + port + "/");
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                string file = Path.Combine(rootDirectory, Path.GetFileName(context.Request.Url.AbsolutePath));
                if (File.Exists(file))
                {
                    byte[] data = File.ReadAllBytes(file);
                    context.Response.ContentType = "application/octet-stream";
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                    context.Response.StatusCode = 404;
                context.Response.OutputStream.Close();
            }
        }
    }
}
