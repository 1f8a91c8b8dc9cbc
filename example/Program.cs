/*
 * Drives the game from a script on standard input. Main sets up the host and loads the intro, then
 * passes each non-blank line not starting with "#" to Run. Run turns the line into mouse, key,
 * touch, axis or pause input and steps the host. After each command Main prints any error and a
 * Status line. Button commands find their screen point through ButtonCentre, which reads a
 * GUITexture field of GUIManager by name.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: sets the platform and the PlayerPrefs file, registers the scenes, loads the
/// intro, then turns each line of standard input into input for the engine stand-in and prints
/// one status line per command.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// The platform is set before any scene is built, because BuildGUI reads
		// Application.platform to choose between mouse and touch input.
		bool android = Array.IndexOf(args, "--android") >= 0;
		if (android)
			Host.Platform = RuntimePlatform.Android;
		Host.PrefsFile = "playerprefs.txt";

		Scenes.Register();
		Host.LoadScene("Intro");

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			string error = Run(line);
			if (error != null)
				Console.WriteLine("error: " + error);
			Console.WriteLine(Status());
			// Application.Quit ends the player.
			if (Host.QuitRequested)
				break;
		}
		return 0;
	}

	public static string Run(string line)
	{
		// A null separator splits on any whitespace; words[0] exists because Main passes only
		// trimmed, non-empty lines.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string command = words[0];
		string arg = words.Length > 1 ? words[1] : null;
		float number;
		switch (command)
		{
		case "wait":
			// The invariant culture makes "0.5" parse the same under any locale.
			if (arg == null || !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				return "wait needs seconds";
			Host.Run(number);
			return null;

		case "click":
		{
			string error;
			Vector2 centre;
			if (!ButtonCentre(arg, out centre, out error))
				return error;
			Host.MouseUp(centre);
			Host.Step();
			return null;
		}

		case "key":
		{
			KeyCode key;
			if (arg == null || !Enum.TryParse(arg, true, out key))
				return "unknown key " + arg;
			Host.KeyUp(key);
			Host.Step();
			return null;
		}

		case "tap":
		{
			string error;
			Vector2 centre;
			if (!ButtonCentre(arg, out centre, out error))
				return error;
			// Began and Ended each get their own Step, so the scene sees the press and the release
			// in separate frames.
			Host.Touches(MakeTouch(centre, new Vector2(0, 0), TouchPhase.Began));
			Host.Step();
			Host.Touches(MakeTouch(centre, new Vector2(0, 0), TouchPhase.Ended));
			Host.Step();
			return null;
		}

		case "swipe":
		{
			// Across the top strip of the screen, where no button lies.
			float step;
			if (arg == "left") step = -100;
			else if (arg == "right") step = 100;
			else return "swipe left or swipe right";
			// y is 440, in the strip above the button rows, which end at 400. For "left", step is
			// -100, so the finger moves through x 500, 400 and 300. For "right" it moves through
			// 300, 400 and 500.
			float y = Scenes.ScreenHeight - 40;
			float x = Scenes.ScreenWidth / 2 - step;
			Vector2 delta = new Vector2(step, 0);
			Host.Touches(MakeTouch(new Vector2(x, y), new Vector2(0, 0), TouchPhase.Began));
			Host.Step();
			Host.Touches(MakeTouch(new Vector2(x + step, y), delta, TouchPhase.Moved));
			Host.Step();
			Host.Touches(MakeTouch(new Vector2(x + 2 * step, y), delta, TouchPhase.Ended));
			Host.Step();
			return null;
		}

		case "steer":
		{
			float x, y;
			if (words.Length < 3
				|| !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				return "steer needs X Y";
			// Unlike the other commands, steer does not step the host.
			Host.SetAxis("Horizontal", x);
			Host.SetAxis("Vertical", y);
			return null;
		}

		case "pause":
			Host.ApplicationPause(true);
			Host.Step();
			return null;

		case "resume":
			Host.ApplicationPause(false);
			Host.Step();
			return null;

		default:
			return "unknown command " + command;
		}
	}

	static Touch MakeTouch(Vector2 position, Vector2 delta, TouchPhase phase)
	{
		Touch touch = new Touch();
		touch.fingerId = 0;
		touch.position = position;
		touch.deltaPosition = delta;
		touch.phase = phase;
		return touch;
	}

	/// <summary>Centre of the GUITexture held by the GUIManager field of that name.</summary>
	static bool ButtonCentre(string name, out Vector2 centre, out string error)
	{
		centre = new Vector2(0, 0);
		error = null;
		GUIManager gui = UnityEngine.Object.FindObjectOfType<GUIManager>();
		if (gui == null)
		{
			error = "no GUIManager in this scene";
			return false;
		}
		// The field may be public or private. Its declared type must be exactly GUITexture. For
		// example, "play" gets the first cell, Rect(5, 5, 90, 70), so its centre is (50, 40).
		FieldInfo field = name == null ? null
			: typeof(GUIManager).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		if (field == null || field.FieldType != typeof(GUITexture))
		{
			error = "no GUITexture field " + name;
			return false;
		}
		GUITexture button = (GUITexture)field.GetValue(gui);
		if (button == null)
		{
			error = "field " + name + " is empty";
			return false;
		}
		centre = button.pixelInset.center;
		return true;
	}

	public static string Status()
	{
		// The Intro scene has none of these objects, so those entries print "-". plane is always
		// read from PlayerPrefs.
		GUIManager gui = UnityEngine.Object.FindObjectOfType<GUIManager>();
		GameManager game = UnityEngine.Object.FindObjectOfType<GameManager>();
		EnemyManager enemies = UnityEngine.Object.FindObjectOfType<EnemyManager>();
		return string.Format(CultureInfo.InvariantCulture,
			"t={0:F2} ui={1} score={2} health={3} level={4} missiles={5} plane={6}",
			Time.time,
			gui != null ? gui.currentUI.ToString() : "-",
			game != null ? game.score.ToString() : "-",
			game != null ? game.health.ToString() : "-",
			enemies != null ? enemies.level.ToString() : "-",
			gui != null ? gui.missileCount.ToString() : "-",
			PlayerPrefs.GetInt("plane"));
	}
}
