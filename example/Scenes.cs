/*
 * Build is called with a scene name and creates that scene's objects: a camera and a touchrace
 * host, then either the menu's wiring or, for a level, the game's controls, dialogs and game-over
 * tree. Level Selection gets no objects. Each button gets a collider, a sprite and a position
 * along x, two units from the last. The count starts from zero in each scene, so no two buttons in
 * one scene share a position.
 */
using UnityEngine;
/// <summary>
/// Builds the scenes of the build list in code, wired as the engine's scenes wire touchrace and
/// fanrotation: their fields, children in the order the code indexes them, colliders and sprites.
/// </summary>
public static class Scenes
{
	public static readonly string[] buildList = { "Main Menu", "Level Selection", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6" };
	private static int place;
	private static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.SetActive(active);
		return made;
	}
	// A touchable object: a collider and a sprite, at its own place on screen.
	private static GameObject Button(string name, Transform parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject button = Make(name, parent, active);
		button.tag = tag;
		// place is shared across calls and reset by Build. In a level, shoot is at x 0, zoom at 2,
		// restart at 4 and pausebutton at 6, and zmenu, the fourteenth button, is at 26.
		button.transform.position = new Vector3(2f * place++, 0f, 0f);
		button.AddComponent<Collider>();
		button.AddComponent<SpriteRenderer>();
		return button;
	}
	private static TextMesh Text(string name, Transform parent = null, bool active = true) => Make(name, parent, active).AddComponent<TextMesh>();
	public static void Build(string name)
	{
		place = 0;
		// The Level Selection screen's scripts are not part of this project.
		if (name == "Level Selection")
		{
			return;
		}
		Camera camera = Make("Main Camera").AddComponent<Camera>();
		GameObject host = Make("touchrace");
		if (name == "Main Menu")
		{
			touchrace menu = host.AddComponent<touchrace>();
			menu.Camra = camera;
			menu.pause = Make("pause", null, false);
			menu.unpause = Make("unpause");
			menu.loading = Make("loading", null, false).transform;
			foreach (string button in new[] { "play", "rate", "moreGames", "Volume" })
			{
				Button(button);
			}
			Make("fan").AddComponent<fanrotation>();
			return;
		}
		host.AddComponent<AudioSource>();
		touchrace game = host.AddComponent<touchrace>();
		game.Camra = camera;
		game.adio = new AudioClip { name = "adio" };
		game.adioCountDown = new AudioClip { name = "adioCountDown" };
		// The shoot, zoom and restart buttons carry tags. These four controls are children of the
		// host and start inactive.
		Button("shoot", host.transform, "shootButton", false);
		Button("zoom", host.transform, "zoomButton", false);
		Button("restart", host.transform, "restartButton", false);
		game.pausebutton = Button("pausebutton", host.transform, active: false).transform;
		game.timeRemaining = Text("timeRemaining", host.transform, false);
		game.totalDeer = Text("totalDeer", host.transform, false);
		game.deerLeft = Text("deerLeft", host.transform, false);
		// _CountDown sits at the root, not under the host, and starts hidden.
		game._CountDown = Text("_CountDown", null, false);
		game.back_ground = Make("back_ground").transform;
		game.missionObjective = Text("missionObjective");
		Button("hint", null, "race");
		game.pauseDialog = Make("pauseDialog", null, false).transform;
		game.pauseDialog.gameObject.AddComponent<Animation>();
		Button("menu", game.pauseDialog);
		Button("resume", game.pauseDialog);
		game.loading = Make("loading", null, false).transform;
		game.loading.gameObject.AddComponent<Animation>();
		Make("spinner", game.loading).AddComponent<Animation>();
		// The whole game-over tree hangs under one inactive root. Its children, even those created
		// active such as any, rateDialog and buttons, stay inactive in the hierarchy until the
		// root is activated.
		game._GameOverUI = Make("_GameOverUI", null, false);
		Transform ui = game._GameOverUI.transform;
		// The children of ui are created in the order score, completed, timesUp, wrongShot, any,
		// rateDialog, buttons. Adding or moving one shifts the positions of those after it.
		Transform score = Make("score", ui).transform;
		Make("coins", Text("earnings", score).transform).AddComponent<Animation>();
		Text("headshotsText", score);
		Text("totalText", score);
		Button("next", Make("completed", ui, false).transform);
		Make("timesUp", ui, false);
		Make("wrongShot", ui, false);
		Make("any", ui);
		Transform rateDialog = Make("rateDialog", ui).transform;
		Transform buttons = Make("buttons", ui).transform;
		foreach (string button in new[] { "rateus", "later", "FB" })
		{
			Button(button, rateDialog);
		}
		foreach (string button in new[] { "nexti", "restarti", "zmenu" })
		{
			Button(button, buttons);
		}
	}
}
