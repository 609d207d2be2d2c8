/*
 * Main calls Boot once, then passes each line of standard input to Do until the application has
 * quit or input ends. Boot gives Application the build list and the scene builder before it loads
 * the menu. Do dispatches on the first word. Touches and keys are queued in Input before a call to
 * Frame and cleared after it, so each one is seen by a single engine frame.
 */
using System;
using System.Linq;
using UnityEngine;
/// <summary>
/// Does the engine player's part: loads Main Menu, then runs frames at 60 a second, touches and keys
/// from the commands typed on standard input (../shared/JOBS.md lists them).
/// </summary>
public static class Player
{
	/// <summary>
	/// This fixed step is passed to every engine frame, and wait turns seconds into frames with it:
	/// wait 4.5 rounds to 270 frames and wait 0.1 to 6.
	/// </summary>
	private const float frame = 1f / 60f;
	public static void Boot()
	{
		Application.levels = Scenes.buildList;
		Application.buildScene = Scenes.Build;
		Application.LoadLevel("Main Menu");
	}
	private static void Frame()
	{
		Engine.Frame(frame);
		// Cleared after the frame so that a queued touch or key is not seen again in the next one.
		Input.touches.Clear();
		Input.keys.Clear();
	}
	// One frame with one touch in the given phase at the object's place on screen.
	public static void Touch(GameObject target, TouchPhase phase)
	{
		Input.touches.Add(new Touch { position = target.transform.position, phase = phase });
		Frame();
	}
	public static void Do(string line)
	{
		// Splitting at most once keeps the rest of the line whole, so set GameOver wrong gives set
		// and GameOver wrong. An empty line gives an empty first word and goes to the empty case.
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0])
		{
			case "tap":
				GameObject target = GameObject.scene.Find(o => o.name == rest && o.activeInHierarchy);
				if (target == null)
				{
					Console.WriteLine("no active object " + rest + " in " + Application.loadedLevelName);
					break;
				}
				Touch(target, TouchPhase.Began);
				Touch(target, TouchPhase.Ended);
				break;
			case "key" when rest == "escape":
				Input.keys.Add(KeyCode.Escape);
				Frame();
				break;
			// Text that does not parse goes to the default case, and the loop ends early once the
			// application quits.
			case "wait" when float.TryParse(rest, out float seconds):
				for (int n = (int)Math.Round(seconds / frame); n > 0 && !Application.hasQuit; n--)
				{
					Frame();
				}
				break;
			case "set" when rest.Contains(' '):
				string[] pref = rest.Split(' ', 2);
				if (int.TryParse(pref[1], out int number))
				{
					PlayerPrefs.SetInt(pref[0], number);
				}
				else
				{
					PlayerPrefs.SetString(pref[0], pref[1]);
				}
				break;
			case "load" when Scenes.buildList.Contains(rest):
				Application.LoadLevel(rest);
				break;
			case "look":
				Console.WriteLine("level " + Application.loadedLevelName + ", timeScale " + Time.timeScale + ", audio pause " + AudioListener.pause + ", volume " + AudioListener.volume);
				Console.WriteLine("prefs " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
				foreach (GameObject o in GameObject.scene.Where(o => o.activeInHierarchy))
				{
					TextMesh text = o.GetComponent<TextMesh>();
					SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
					Console.WriteLine("  " + o.name + (text != null ? " \"" + text.text + "\"" : string.Empty) + (sprite != null ? " alpha " + sprite.color.a : string.Empty));
				}
				break;
			case "":
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}
	public static void Main()
	{
		Boot();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			Do(line);
		}
	}
}
