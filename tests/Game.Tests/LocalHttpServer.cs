using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// An HTTP server on 127.0.0.1 for a test: answers every request with one body and keeps "METHOD path body" of each.
/// GAME_HOST_MAP sends the hosts it is given to it for the test's length.
/// </summary>
sealed class LocalHttpServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly ConcurrentQueue<string> requests = new ConcurrentQueue<string>();

    public LocalHttpServer(string body, params string[] hosts)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Environment.SetEnvironmentVariable("GAME_HOST_MAP", string.Join(",", Array.ConvertAll(hosts, h => h + "=127.0.0.1:" + port)));
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch (Exception) { return; }
                string got = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                requests.Enqueue(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " " + got);
                byte[] data = Encoding.UTF8.GetBytes(body);
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            }
        });
    }

    // Runs frames, giving the network time, until done (at most about five seconds).
    public static void FramesUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Engine.Frame();
            Thread.Sleep(10);
        }
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_HOST_MAP", null);
        listener.Close();
    }
}
