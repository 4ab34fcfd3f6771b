/*
 * Runs games against a real score server on a loopback port and checks what the server stores and
 * the game shows. FreeAddress picks the port. EndGame sets the player and funds, triggers game
 * over, and steps frames with real waits until the board appears. The same setup against an
 * address with nothing listening checks the screen without a board.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ScoreTests
{
	static string FreeAddress()
	{
		// Port 0 lets the system choose a port, which is read back and released for the server to
		// use.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return "http://127.0.0.1:" + port + "/ScoreBoard/api/";
	}

	// Ends a game with these funds and runs frames, in real time, until the board shows or 5 s pass.
	static void EndGame(string address, string player, int funds)
	{
		Play.Game(1, address);
		PlayerPrefs.SetString("PlayerName", player);
		PlayerShip.Instance.shipTrader.Inventory.Funds = funds;
		GameOverManager.TriggerGameOver();
		for (int i = 0; i < 250 && GameObject.Find("Grid") == null; i++)
		{
			Play.Frames(1);
			// Frames are simulated, so the real sleep gives the HTTP exchange time to finish
			// between frames.
			Thread.Sleep(20);
		}
	}

	[Fact]
	public async Task ScoresAreStoredAndListedHighestFirst()
	{
		string address = FreeAddress();
		ScoreServer server = new ScoreServer(address);
		server.Start();
		try
		{
			EndGame(address, "Low", 10);
			EndGame(address, "High", 500);
			string game = Play.Field<string>(ScoreBoard.Instance, "_gameName");
			// Under the name-plus-points checksum, this entry would need "Cheat9999", so the
			// server must refuse it with 400.
			var forged = new Dictionary<string, string> { { "gameName", game }, { "playerName", "Cheat" }, { "points", "9999" }, { "checkSum", "Cheat1" } };
			HttpResponseMessage refused = await new HttpClient().PostAsync(address + "scores", new FormUrlEncodedContent(forged));
			Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
			Assert.Contains("Low", await new HttpClient().GetStringAsync(address + "scores?gameName=" + game));
			Assert.DoesNotContain("Low", await new HttpClient().GetStringAsync(address + "scores?gameName=Other"));

			Transform grid = GameObject.Find("Grid").transform;
			string[] rows = grid.Cast<Transform>().Select(item => string.Join(" ", item.Cast<Transform>().Select(label => label.GetComponent<UILabel>().text))).ToArray();
			// Funds of 10 and 500 are shown as $2010 and $2500, so the shown score is the funds
			// plus 2000.
			Assert.Equal(new[] { "1 High $2500", "2 Low $2010" }, rows);
			Assert.Equal("You earned $2500", Play.Label("Score Label"));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void BoardStaysHiddenWhenTheServerIsDown()
	{
		EndGame(FreeAddress(), "Alone", 10);
		Assert.Null(GameObject.Find("Grid"));
		// Game over is expected to stop time, with a time scale of 0.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("You earned $2010", Play.Label("Score Label"));
	}
}
