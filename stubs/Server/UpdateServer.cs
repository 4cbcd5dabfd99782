// Stand-in for the update and activation server. GET /app/com.fenlavo.bradenex.xml serves the
// version file, whose validateUrl points back at this server; POST /app/index.php is the licence
// server and always refuses. It listens on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class UpdateServer
{
	/// <summary>The newest app version this server announces.</summary>
	public static string Version = "1.0.1";
	/// <summary>The errorinformation code of every refusal; null leaves the element out.</summary>
	public static string ErrorCode = "3";
	static HttpListener listener;

	public static string BaseUrl(int port) => "http://127.0.0.1:" + port + "/app/";

	public static void Start(int port)
	{
		Stop();
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		HttpListener l = listener;
		new Thread(() => Serve(l, port)) { IsBackground = true }.Start();
	}

	public static void Stop()
	{
		listener?.Close();
		listener = null;
	}

	static void Serve(HttpListener l, int port)
	{
		while (l.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = l.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			Answer(context, port);
		}
	}

	static void Answer(HttpListenerContext context, int port)
	{
		string path = context.Request.Url.AbsolutePath, body;
		int status = 200;
		if (context.Request.HttpMethod == "GET" && path == "/app/com.fenlavo.bradenex.xml")
		{
			string app = BaseUrl(port);
			body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<app>\n<version>" + Version + "</version>\n"
				+ "<downLoadApkUrl>" + app + "com.fenlavo.bradenex.apk</downLoadApkUrl>\n"
				+ "<validateUrl>" + app + "index.php</validateUrl>\n"
				+ "<ExperienceURL>" + app + "experience.html</ExperienceURL>\n<isScan>true</isScan>\n</app>";
		}
		else if (context.Request.HttpMethod == "POST" && path == "/app/index.php")
		{
			using (var reader = new StreamReader(context.Request.InputStream)) reader.ReadToEnd();
			body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<result>\n<isSuccess>error</isSuccess>\n"
				+ (ErrorCode == null ? "" : "<errorinformation>" + ErrorCode + "</errorinformation>\n") + "</result>";
		}
		else
		{
			status = 404;
			body = "not found";
		}
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "text/xml; charset=utf-8";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
		Start(port);
		Console.WriteLine("update server on " + BaseUrl(port) + " (end of input stops it)");
		while (Console.ReadLine() != null) { }
		Stop();
	}
}
