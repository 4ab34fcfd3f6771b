// Stand-in for the online scoreboard server: an HTTP server on a loopback address that keeps each
// game's board in memory. POST {address}scores with gameName, playerName, points and checkSum
// stores the score when the checksum matches and refuses it otherwise; GET {address}scores?gameName=
// answers that board's scores as JSON.
//   dotnet run --project stubs/ScoreServer -- http://127.0.0.1:5080/ScoreBoard/api/
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;
using ScoreBoardClient;

public class ScoreServer
{
	readonly HttpListener _listener = new HttpListener();
	readonly Dictionary<string, Board> _boards = new Dictionary<string, Board>();

	public ScoreServer(string address)
	{
		_listener.Prefixes.Add(address);
	}

	public static void Main(string[] args)
	{
		new ScoreServer(args[0]).Start();
		Console.WriteLine("Scoreboard server listening on " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start()
	{
		_listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		_listener.Close();
	}

	void Serve()
	{
		while (_listener.IsListening)
		{
			HttpListenerContext context;
			try { context = _listener.GetContext(); }
			catch (HttpListenerException) { return; }
			catch (ObjectDisposedException) { return; }
			lock (_boards) Answer(context);
		}
	}

	void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		var fields = request.HttpMethod == "POST"
			? HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd())
			: request.QueryString;
		string gameName = fields["gameName"] ?? string.Empty;
		if (!_boards.ContainsKey(gameName))
			_boards[gameName] = new Board { Id = _boards.Count + 1, GameName = gameName };
		Board board = _boards[gameName];
		int status = 200;
		string body = string.Empty;
		if (!request.Url.AbsolutePath.EndsWith("/scores"))
			status = 404;
		else if (request.HttpMethod == "GET")
			body = JsonSerializer.Serialize(board.Scores.ToArray());
		else
		{
			int points;
			string playerName = fields["playerName"];
			if (playerName != null && int.TryParse(fields["points"], out points) && fields["checkSum"] == CheckSumScore.CheckSum(playerName, points))
				board.Scores.Add(new Score { Id = board.Scores.Count + 1, BoardId = board.Id, PlayerName = playerName, Points = points });
			else
				status = 400;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "application/json";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
