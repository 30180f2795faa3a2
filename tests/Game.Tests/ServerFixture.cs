using System;
using System.IO;
using System.Net;
using System.Threading;

/// <summary>
/// The download server stand-in (stubs/Server) serving its content on 127.0.0.1:8765, started once in
/// this process for every test class that takes it (IClassFixture&lt;ServerFixture&gt;).
/// </summary>
public class ServerFixture {
	static HttpListener listener;

	public ServerFixture() {
		if (listener != null) return;
		try {
			listener = Server.Start(8765, Path.Combine(AppContext.BaseDirectory, "content"));
		} catch (HttpListenerException) {
			// Already served on this machine (the README's server command): the same content.
		}
	}
}

public static class Net {
	/// <summary>
	/// Runs frames (with a little real time for the downloads between them) until done, at most 20 s.
	/// </summary>
	public static void Until(Func<bool> done) {
		var watch = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < 20) {
			Play.Frames(1f / 30);
			Thread.Sleep(5);
		}
	}
}
