// Stand-in for the game's time server (which can't be had): answers GET /gettime.php on
// 127.0.0.1 with this machine's current time as text; the port is 8090 unless an argument gives
// another.
using System;
using System.Globalization;
using System.Net;
using System.Text;

public static class TimeServer
{
    public static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "8090";
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Time server on http://127.0.0.1:" + port + "/gettime.php");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            bool found = context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/gettime.php";
            byte[] body = Encoding.UTF8.GetBytes(found ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : "not found");
            context.Response.StatusCode = found ? 200 : 404;
            context.Response.ContentType = "text/plain";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
