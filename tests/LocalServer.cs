/*
 * Starts one shared echo server the first time a test reads LocalServer.Url. The static
 * constructor picks the port, and a background loop answers requests until the process ends.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// An HttpListener on 127.0.0.1 on a free port. It answers "METHOD /path body"; /missing answers 404.
/// </summary>
static class LocalServer
{
    public static readonly string Url;

    static LocalServer()
    {
        // Port 0 lets the system choose a free port, which is then released for HttpListener to
        // take.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext ctx = await listener.GetContextAsync();
                // A POST of "v=1" to /check comes back as "POST /check v=1". A GET leaves a
                // trailing space.
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                // The status must be set before the first write, which sends the headers.
                if (ctx.Request.Url.AbsolutePath == "/missing") ctx.Response.StatusCode = 404;
                ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " " + body));
                ctx.Response.Close();
            }
        });
    }
}
