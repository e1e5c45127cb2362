// Stand-in for the game's ad server (not rebuilt): an HTTP listener on a free loopback port that
// answers a POST to /api/advDetail with the stored reply for the posted build_id, the JSON file
// named after it in its data folder, and 404 for a build_id it has none for.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Web;

public class AdServer : IDisposable
{
    public readonly string Url;
    readonly HttpListener listener = new HttpListener();
    readonly string dataFolder;

    public AdServer(string dataFolder)
    {
        this.dataFolder = dataFolder;
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Url = "http://127.0.0.1:" + port + "/api/advDetail";
        Serve();
    }

    async void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            var fields = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            var file = Path.Combine(dataFolder, fields["build_id"] + ".json");
            if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/api/advDetail" && File.Exists(file))
            {
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(File.ReadAllBytes(file));
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }
    }

    public void Dispose() => listener.Close();
}
