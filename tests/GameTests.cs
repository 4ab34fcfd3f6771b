/*
 * Exercises the game end to end by starting it through Play.Game, then driving the stubbed engine
 * frame by frame with Play.Frames, Play.Seconds, Host.Frame and Host.Quit. After each step the
 * tests inspect scene objects found by name, the shared StateManager.state, label text read
 * through Play.Label, PlayerPrefs and the save file. Every test calls Play.Game first, so each one
 * starts from a freshly built game. Level changes requested through Application.LoadLevel only
 * take effect when the next frame begins, so the tests run at least one frame before checking
 * loadedLevelName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void PlayerWithoutANameIsAskedForOne()
	{
		Play.Game();
		// A blank stored name is what sends the player to the setup scene; the name is set after
		// Play.Game so that Play.Load starts from it.
		PlayerPrefs.SetString("PlayerName", "");
		Play.Load();
		Play.Frames(1);
		Assert.Equal("PlayerSetup", Application.loadedLevelName);
		GameObject.Find("Name Label").GetComponent<UILabel>().text = "Ann";
		UnityEngine.Object.FindObjectOfType<EnterNameController>().SaveName();
		// A level requested by SaveName loads only when the next Host.Frame begins, so one frame
		// must run before the scene name changes.
		Play.Frames(1);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Ann", PlayerPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void NewGameBuildsAndRecordsTheGalaxy()
	{
		Play.Game();
		GalaxyState galaxy = StateManager.state.galaxy;
		Assert.True(StateManager.state.isNew);
		Assert.InRange(galaxy.solarSystems.Count, 8, 13);
		foreach (SolarSystemState system in galaxy.solarSystems)
		{
			GameObject sun = GameObject.Find("Sun_" + system.name);
			// Each system's object hangs under a parent named "pivot_" plus the system's name.
			Assert.Equal("pivot_" + system.name, GameObject.Find(system.name).transform.parent.name);
			Assert.True(sun.transform.Find("SunGravityWell").GetComponent<SphereCollider>().isTrigger);
			Assert.InRange(system.planets.Count, 1, 5);
			foreach (PlanetState state in system.planets)
			{
				Planet planet = GameObject.Find(state.name).GetComponent<Planet>();
				Assert.StartsWith("Planet_", planet.planetType);
				Assert.NotNull(planet.trader);
				Assert.NotNull(planet.transform.Find("EconomyHUD(Clone)").GetComponent<PlanetEconomyHUD>());
				Assert.Contains(planet.orbitRing, Planet.orbitRings);
			}
		}
		// Instantiate appends "(Clone)" to a copy's name, so the core built from the recorded type
		// is named after that type with the suffix.
		Assert.Equal(galaxy.galaxyCoreType + "(Clone)", UnityEngine.Object.FindObjectOfType<Galaxy>().galacticCore.name);
		Assert.Equal(galaxy.universeBackground, GameObject.Find("ParallaxStarsFar").renderer.material.mainTexture.name);
		Assert.Null(GameObject.Find("Temp_Removable"));
		Assert.NotNull(PlayerShip.Instance);
		Assert.Equal("$1000", Play.Label("Funds Label"));
		Assert.Equal("1000", Play.Label("Fuel Label"));
	}

	[Fact]
	public void GalaxyHasEightToThirteenSystemsAndStarsNoSmallerThanSevenTenths()
	{
		for (int seed = 1; seed <= 12; seed++)
		{
			Play.Game(seed);
			Assert.InRange(StateManager.state.galaxy.solarSystems.Count, 8, 13);
			foreach (SolarSystemState system in StateManager.state.galaxy.solarSystems)
				Assert.Equal(Math.Max(0.7f, Tweak.starSize * system.numOfPlanets * 0.3f), system.starSize, 4);
		}
	}

	[Fact]
	public void QuitSavesAndTheNextStartRebuildsTheSameGame()
	{
		Play.Game();
		Play.Seconds(3);
		PlayerShip.Instance.shipTrader.Inventory.Funds = 1234;
		Host.Quit();
		GameState saved = StateManager.state;
		string file = StateManager.SaveLocation();
		// Quitting must have written the save as Base64 text that decodes to at least one byte.
		Assert.NotEmpty(Convert.FromBase64String(File.ReadAllText(file)));
		object[][] before = Planets();

		Application.LoadLevel("Game");
		// A zero delta loads the requested scene without advancing game time, so timers in the
		// restored state can be compared exactly.
		Host.Frame(0);
		Assert.False(StateManager.state.isNew);
		Assert.NotSame(saved, StateManager.state);
		// The rebuilt planets must match the saved ones name by name, within the Near tolerance.
		Assert.True(before.SequenceEqual(Planets(), new Near()));
		Assert.Equal(saved.galaxy.galaxyCoreType, StateManager.state.galaxy.galaxyCoreType);
		Assert.Equal(saved.galaxy.universeBackground, GameObject.Find("ParallaxStarsFar").renderer.material.mainTexture.name);
		Assert.Equal("$1234", Play.Label("Funds Label"));
		Assert.Equal(saved.playerShip.fuel, StateManager.state.playerShip.fuel);
		Assert.Equal(saved.spaceDebt.debt, SpaceDebt.Instance.Debt);
		Assert.Equal(saved.spaceDebt.debtTimer, SpaceDebt.Instance.debtTimer);
		Assert.Equal(saved.incident.deathStarGenerated, StateManager.state.incident.deathStarGenerated);
	}

	// Each planet as a player sees it: name, type, size, distance from its sun, and the angles of
	// its orbit and of its system around the galaxy.
	static object[][] Planets()
	{
		// Sorting by name makes the comparison independent of the order in which objects sit in
		// the scene.
		return Play.All<Planet>().OrderBy(p => p.name).Select(p => new object[] { p.name, p.planetType, p.transform.localScale.x,
			Vector3.Distance(p.transform.position, p.parentSun.transform.position), p.transform.parent.eulerAngles.y,
			p.parentSolarSystem.transform.parent.eulerAngles.y }).ToArray();
	}

	/// <summary>
	/// Floats match within 0.01 and everything else by Equals. Zip stops at the shorter array, so
	/// extra trailing fields are not compared.
	/// </summary>
	class Near : IEqualityComparer<object[]>
	{
		public bool Equals(object[] a, object[] b) { return a.Zip(b, (x, y) => x is float ? Math.Abs((float)x - (float)y) < 0.01f : x.Equals(y)).All(same => same); }
		/// <summary>
		/// A constant hash leaves every decision to Equals; SequenceEqual only calls Equals anyway.
		/// </summary>
		public int GetHashCode(object[] o) { return 0; }
	}

	[Fact]
	public void NewGameAfterGameOverStartsAFreshGalaxy()
	{
		Play.Game();
		Host.Quit();
		object[][] before = Planets();
		GameOverManager.TriggerGameOver();
		Play.Seconds(1);
		Assert.Equal(0, Time.timeScale);

		GameOverManager.Instance.NewGame();
		// The save file must be gone immediately after NewGame, before any frame runs.
		Assert.False(File.Exists(StateManager.SaveLocation()));
		Play.Frames(1);
		Assert.True(StateManager.state.isNew);
		Assert.False(before.SequenceEqual(Planets(), new Near()));
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameOverManager.Instance.GameOver);
	}

	[Fact]
	public void DebtComesDueAndIsPaidOrEndsTheGame()
	{
		Play.Game();
		SpaceDebt debt = SpaceDebt.Instance;
		// One frame has already run after Play.Game, so the timer sits one frame's deltaTime below
		// 100 and the label drops the fraction, showing "99".
		Assert.Equal(100 - Time.deltaTime, debt.debtTimer, 3);
		Assert.Equal("99", Play.Label("Debt Timer Label"));
		Assert.Equal("$2000", Play.Label("Debt Label"));
		// While either the debt dialogue or the trade menu shows, the timer must not move.
		DebtDialogue.Instance.Showing = true;
		Play.Seconds(1);
		Assert.Equal(100 - Time.deltaTime, debt.debtTimer, 3);
		DebtDialogue.Instance.Showing = false;
		TradeMenuManager.Instance.Showing = true;
		Play.Seconds(1);
		Assert.Equal(100 - Time.deltaTime, debt.debtTimer, 3);
		TradeMenuManager.Instance.Showing = false;

		PlayerShip.Instance.shipTrader.Inventory.Funds = 2500;
		// Once 100.5 seconds have passed the timer has expired. With 2500 in funds, paying the
		// 2000 due leaves 500, the debt becomes the next amount of 8000, and the timer restarts at
		// 100.
		Play.Seconds(100.5f);
		Assert.True(DebtDialogue.Instance.Showing);
		Assert.Equal("$2000", Play.Label("Debt Due Label"));
		Assert.Equal("$8000", Play.Label("Next Debt Label"));
		Assert.Equal(8000, debt.GetNextDebt());
		DebtDialogue.Instance.PayDebt();
		Assert.False(DebtDialogue.Instance.Showing);
		Assert.Equal(500, PlayerShip.Instance.shipTrader.Inventory.Funds);
		Assert.Equal(8000, debt.Debt);
		Assert.Equal(100, debt.debtTimer);
		Assert.Equal("$8000", Play.Label("Debt Label"));

		// With only 500 left, the 8000 cannot be paid when the timer expires again, which ends the
		// game.
		Play.Seconds(101);
		Assert.True(GameOverManager.Instance.GameOver);
		debt.Reset();
		Assert.Equal(1000, debt.Debt);
		Assert.Equal(100, debt.debtTimer);
	}

	[Fact]
	public void BankruptShipExplodesStopsTimeAndSubmitsTheScore()
	{
		Play.Game();
		PlayerShip.Instance.shipTrader.Inventory.Funds = 20;
		PlayerShip.Instance.shipTrader.Inventory.Stock.Add(new Kitten());
		// With 20 in funds, holding one item in stock keeps the game going; once the stock is
		// emptied, half a second is enough to end it.
		Play.Seconds(1);
		Assert.False(GameOverManager.Instance.GameOver);
		PlayerShip.Instance.shipTrader.Inventory.Stock.Clear();
		Play.Seconds(0.5f);
		Assert.True(GameOverManager.Instance.GameOver);
		Play.Seconds(0.25f);
		// A quarter second later, time is stopped and the HUD funds label is gone.
		Assert.Equal(0, Time.timeScale);
		Assert.Null(GameObject.Find("Funds Label"));
		Assert.Equal("You earned $2020", Play.Label("Score Label"));
	}

	[Fact]
	public void UnpaidDebtExplodesTheShip()
	{
		Play.Game();
		GameOverManager.TriggerGameOver();
		Play.Frames(10);
		Assert.True(PlayerShip.Instance);
		// The ship object still exists after the game ends, but it has shrunk to zero scale.
		Assert.Equal(Vector3.zero, PlayerShip.Instance.transform.localScale);
	}

	[Fact]
	public void HudShowsFundsAndWholeFuel()
	{
		Play.Game();
		StateManager.state.playerShip.fuel = 12.9f;
		PlayerShip.Instance.shipTrader.Inventory.Funds = 77;
		// The HUD is refreshed directly, without running a frame; 12.9 units of fuel show as "12".
		ResourceHUDBinding.RefreshUI();
		Assert.Equal("$77", Play.Label("Funds Label"));
		Assert.Equal("12", Play.Label("Fuel Label"));
	}
}
