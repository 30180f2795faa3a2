// Stand-in of the game's download server and ad-control endpoint (the real server is not rebuilt).
// Serves the folder "content" (or the folder given as the second argument) on 127.0.0.1:PORT.
// The URL path is the path in the folder; query strings are ignored. A request for NAME.unity3d whose
// folder NAME exists beside it gets that folder zipped: the AssetBundle format of the engine stand-in.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;

class Program
{
    static void Main(string[] args)
    {
        var port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        var root = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "content");
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Serving " + root + " on http://127.0.0.1:" + port + "/");
        while (true) {
            var context = listener.GetContext();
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
