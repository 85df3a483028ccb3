// Stand-in for the online dreamlo score-board server: one in-memory board on
// http://+:PORT/ (arg 1, else DREAMLO_PORT, else 8765), also reached as the game's HTTP proxy.
using System.Net;
using System.Text;

string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("DREAMLO_PORT") ?? "8765";
var board = new Dictionary<string, int>();
var listener = new HttpListener();
listener.Prefixes.Add("http://+:" + port + "/");
listener.Start();
Console.WriteLine("Dreamlo stand-in listening on port " + port);

while (true) {
	HttpListenerContext context = listener.GetContext();
	string path = context.Request.Url.AbsolutePath;
	string[] parts = path.Split('/');
	int status = 200;
	string body;
	// parts: "", "lb", code, "add", name, score  or  "", "lb", code, "pipe", ""
	if (context.Request.HttpMethod == "GET" && parts.Length == 6 && parts[1] == "lb" && parts[3] == "add"
		&& int.TryParse(parts[5], out int score)) {
		board[WebUtility.UrlDecode(parts[4])] = score;
		body = "OK";
	}
	else if (context.Request.HttpMethod == "GET" && parts.Length == 5 && parts[1] == "lb" && parts[3] == "pipe" && parts[4] == "") {
		var lines = new StringBuilder();
		foreach (var entry in board.OrderByDescending(e => e.Value)) {
			lines.Append(entry.Key + "|" + entry.Value + "\n");
		}
		body = lines.ToString();
	}
	else {
		status = 404;
		body = "Not found";
	}
	Console.WriteLine(context.Request.HttpMethod + " " + path + " " + status);
	Console.Out.Flush();
	byte[] bytes = Encoding.UTF8.GetBytes(body);
	context.Response.StatusCode = status;
	context.Response.ContentType = "text/plain";
	context.Response.ContentLength64 = bytes.Length;
	context.Response.OutputStream.Write(bytes, 0, bytes.Length);
	context.Response.Close();
}
