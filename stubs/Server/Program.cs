// Stand-in of the game's download server and ad-control endpoint (the real server is not rebuilt).
// Serves the folder "content" (or the folder given as the second argument) on 127.0.0.1:PORT (8765 by
// default). The URL path is the path in the folder; query strings are ignored. A request for NAME.unity3d
// whose folder NAME exists beside it gets that folder zipped: the AssetBundle format of the engine stand-in.
// Start(port, root) serves in the background, for a test in the same process; Main serves until killed.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;

public static class Server
{
    static void Main(string[] args)
    {
        var port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        var root = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "content");
        Start(port, root);
        Console.WriteLine("Serving " + root + " on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string root)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() => Serve(listener, root)) { IsBackground = true }.Start();
        return listener;
    }

    static void Serve(HttpListener listener, string root)
    {
        while (listener.IsListening) {
            HttpListenerContext context;
            try { context = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
            var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            var body = Find(Path.Combine(root, path));
            context.Response.StatusCode = body == null ? 404 : 200;
            if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
            Console.WriteLine(context.Response.StatusCode + " " + path);
        }
    }

    static byte[] Find(string file)
    {
        if (File.Exists(file)) return File.ReadAllBytes(file);
        var folder = Path.ChangeExtension(file, null);
        if (!file.EndsWith(".unity3d") || !Directory.Exists(folder)) return null;
        var stream = new MemoryStream();
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true)) {
            foreach (var each in Directory.GetFiles(folder, "*", SearchOption.AllDirectories)) {
                zip.CreateEntryFromFile(each, Path.GetRelativePath(folder, each).Replace('\\', '/'));
            }
        }
        return stream.ToArray();
    }
}
