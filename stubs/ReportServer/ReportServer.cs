// Replacement for the report server, which can't be had here: it listens on 127.0.0.1 (port from its
// argument, 8081 by default), takes GET /api/mobile/userreports?message=..., appends each message to
// reports.txt in the folder it runs from, prints it, and answers 200.
using System;
using System.IO;
using System.Net;
using System.Threading;

public static class ReportServer
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 8081, "reports.txt");
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port, string file)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		listener.Start();
		Console.WriteLine($"Report server on http://127.0.0.1:{port}, writing {file}");
		new Thread(() => {
			while (listener.IsListening) {
				try {
					var context = listener.GetContext();
					string message = context.Request.QueryString["message"];
					if (context.Request.Url.AbsolutePath != "/api/mobile/userreports" || message == null) context.Response.StatusCode = 400;
					else {
						File.AppendAllText(file, message + "\n");
						Console.WriteLine("Report: " + message);
					}
					context.Response.Close();
				}
				catch (Exception) { }
			}
		}) { IsBackground = true }.Start();
		return listener;
	}
}
