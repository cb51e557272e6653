using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// A web server on 127.0.0.1 at a free port standing for a remote host (the bundle host, the promo site): it serves the
// Files by path and answers any other request "404 Not Found", as the bundle host answers for a car it lacks; while
// Answer is reset it holds its answers back.
sealed class LocalServer : IDisposable
{
	readonly HttpListener http = new HttpListener();
	public readonly string Url;
	public readonly ManualResetEventSlim Answer = new ManualResetEventSlim(true);
	public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
	public int Requests;

	public LocalServer()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		http.Prefixes.Add(Url);
		http.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext c = http.GetContext();
					Interlocked.Increment(ref Requests);
					Answer.Wait();
					if (Files.TryGetValue(c.Request.Url.AbsolutePath.TrimStart('/'), out byte[] file)) c.Response.OutputStream.Write(file);
					else c.Response.StatusCode = 404;
					c.Response.Close();
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
	}

	public void Dispose()
	{
		Answer.Set();
		http.Close();
	}
}
