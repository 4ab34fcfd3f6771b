// The engine's part of the game: the prefabs that the scripts load by name, as blank placeholders
// with the components that the scripts look up, and the two scenes built as their scene files
// would build them.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Register is called once before the first load; the host later calls the two builders by scene
/// name, and scripts load the registered assets by name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program advances game time by this step each frame, so its default of 120 seconds runs about
	/// 3600 frames.
	/// </summary>
	public const float FrameTime = 1 / 30f;

	/// <summary>
	/// The Game builder is a lambda that keeps the address, so every build of that scene applies
	/// the same address, and a null one leaves ScoreBoard's own value.
	/// </summary>
	public static void Register(string scoreBoardAddress)
	{
		Host.RegisterScene("PlayerSetup", BuildPlayerSetup);
		Host.RegisterScene("Game", () => BuildGame(scoreBoardAddress));
		Host.RegisterAsset("PlayerShip", Prefab("PlayerShip", null, typeof(Rigidbody), typeof(PlayerShip), typeof(PlanetIndicator)));
		Host.RegisterAsset("Sun", Prefab("Sun", null, typeof(ParticleSystem)));
		// Eight bare planet prefabs, from Planet_Deathstar to Planet_Water, with no components.
		foreach (string type in new[] { "Deathstar", "Dinosaur", "Prism", "Junk", "Jungle", "Ice", "Desert", "Water" })
			Host.RegisterAsset("Planet_" + type, Prefab("Planet_" + type, null));
		Host.RegisterAsset("EconomyHUD", Prefab("EconomyHUD", null, typeof(PlanetEconomyHUD)));
		Host.RegisterAsset("Indicator", Prefab("Indicator", null, typeof(ParticleSystem)));
		Host.RegisterAsset("GalacticCore1", Prefab("GalacticCore1", null));
		Host.RegisterAsset("GalacticCore2", Prefab("GalacticCore2", null));
		// Six background textures, named UniverseBG1 to UniverseBG6.
		for (int i = 1; i <= 6; i++)
			Host.RegisterAsset("UniverseBG" + i, new Texture { name = "UniverseBG" + i });
		Host.RegisterAsset("Line Material", new Material { name = "Line Material" });
	}

	// An inactive object: its scripts wake when it, or a copy of it, becomes active.
	static GameObject Prefab(string name, GameObject parent, params Type[] components)
	{
		// It is turned off before the components are added, so none of them wakes here and the
		// prefab always comes back inactive.
		GameObject prefab = Child(parent, name);
		prefab.SetActive(false);
		foreach (Type type in components) prefab.AddComponent(type);
		return prefab;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// A null parent leaves the object at the scene root.
		if (parent != null) child.transform.parent = parent.transform;
		return child;
	}

	static UILabel Label(GameObject parent, string name) { return Child(parent, name).AddComponent<UILabel>(); }

	// Adds a script with its serialized fields set before it wakes, as a scene file would.
	static T Script<T>(GameObject holder, params object[] fields) where T : Component
	{
		// The holder's own flag is put back afterwards, so an inactive prefab such as Score Item
		// stays inactive, and an active holder wakes the script once, after its fields are set.
		bool active = holder.activeSelf;
		holder.SetActive(false);
		T script = holder.AddComponent<T>();
		// Fields alternate name and value, e.g. "_panel", panel; an odd count throws when fields[i
		// + 1] runs past the end.
		for (int i = 0; i < fields.Length; i += 2) Set(script, (string)fields[i], fields[i + 1]);
		holder.SetActive(active);
		return script;
	}

	static void Set(object script, string field, object value)
	{
		// NonPublic reaches private serialized fields such as _panel; a name with no field makes
		// GetField return null, and the call on it throws.
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
	}

	static void BuildPlayerSetup()
	{
		// Program finds this label by the name Name Label to type the player's name into it.
		Script<EnterNameController>(Child(null, "EnterNameController"), "NameUILabel", Label(null, "Name Label"));
	}

	static void BuildGame(string scoreBoardAddress)
	{
		GameObject dolly = Child(null, "CameraDolly");
		Child(dolly, "ParallaxStarsFar").AddComponent<MeshRenderer>().sharedMaterial = new Material();
		Child(dolly, "ParallaxStarsMed");
		GameObject camera = Child(dolly, "Main Camera");
		// Camera.main picks the camera by this tag.
		camera.tag = "MainCamera";
		// Thirty units above the dolly and turned 90 degrees about x, so it looks straight down.
		camera.transform.localPosition = new Vector3(0, 30, 0);
		camera.transform.localEulerAngles = new Vector3(90, 0, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<Parallax>();
		camera.AddComponent<CameraScrollZoom>();
		dolly.AddComponent<PlayerCamera>();
		dolly.AddComponent<CameraDrag>();
		dolly.AddComponent<GalaxyMapControl>();
		Child(null, "Temp_Removable");

		GameObject hud = Child(null, "HUD");
		Label(hud, "Funds Label");
		Label(hud, "Fuel Label");
		Script<GameManager>(Child(null, "GameManager"));
		Script<SpaceDebt>(Child(null, "SpaceDebt"));
		Script<GameOverManager>(Child(null, "GameOverManager"));
		Script<TradeMenuManager>(Child(null, "TradeMenuManager"), "_hud", hud, "_debtTimerLabel", Label(hud, "Debt Timer Label"), "_debtAmountLabel", Label(hud, "Debt Label"));
		// Built inactive, so the debt panel stays hidden until DebtDialogue shows it.
		GameObject panel = Prefab("Debt Dialogue Panel", null);
		Script<DebtDialogue>(Child(null, "DebtDialogue"), "_panel", panel, "_debtLabel", Label(panel, "Debt Due Label"), "_nextDebtLabel", Label(panel, "Next Debt Label"));

		// An inactive template whose script gets its three row labels now but wakes only in active
		// copies.
		GameObject item = Prefab("Score Item", null);
		Script<ScoreItemController>(item, "_rankLabel", Label(item, "Rank"), "_nameLabel", Label(item, "Name"), "_pointsLabel", Label(item, "Points"));
		GameObject board = Child(null, "ScoreBoard");
		UIGrid grid = Prefab("Grid", board, typeof(UIGrid)).GetComponent<UIGrid>();
		grid.cellHeight = -40;
		// Score Label sits at the root, not under the board.
		ScoreBoard scoreBoard = Script<ScoreBoard>(board, "_scoreItem", item, "_grid", grid, "_scoreLabel", Label(null, "Score Label"));
		// This is set after Script has made the board active again, so ScoreBoard's wake still
		// sees its own address and only later reads see this one.
		if (scoreBoardAddress != null) Set(scoreBoard, "_address", scoreBoardAddress);

		Script<AsteroidGenerator>(Child(null, "AsteroidGenerator"), "Asteroid", Prefab("Asteroid", null, typeof(AsteroidMovement), typeof(AsteroidLife)));
		Script<ResourceHUDBinding>(Child(null, "ResourceHUDBinding"));
	}
}
