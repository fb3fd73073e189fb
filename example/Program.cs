/*
 * Main loads build index 0 and runs one Host.Frame, which loads any pending scene before scripts
 * run, then reads one command a line until input ends or a script calls Application.Quit. Run maps
 * each command onto Host, the touch buttons or a registered click action. Status prints the HUD
 * texts, health bar width, player position and timeScale after every command.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: plays the scenes from the terminal. It does the engine player's part and no more:
/// builds each scene (Scenes), runs frames and feeds input, button clicks and contacts.
/// Usage: dotnet run --project example [-- SAVE_FOLDER], then one command a line.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		if (args.Length > 0) Application.persistentDataPath = args[0];
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		Host.Frame();
		Status();
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped with no echo and no status line.
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			try {
				Run(words);
			} catch (Exception e) {
				// A missing word gives IndexOutOfRangeException and a bad number gives
				// FormatException; both are logged here and the loop goes on.
				Debug.LogException(e);
			}
			Status();
		}
		if (Host.QuitRequested) Console.WriteLine("Application.Quit: the program ends");
	}

	static void Run(string[] w) {
		switch (w[0]) {
		case "frames":
			// Stops early once a script asks to quit; an N of 0 or less runs no frame.
			for (int i = int.Parse(w[1]); i > 0 && !Host.QuitRequested; i--) Host.Frame();
			break;
		case "key":
			// The axis keeps this value for every later frame until another key command changes
			// it.
			Host.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
			break;
		case "press":
			MobileUICtrl touch = UnityEngine.Object.FindObjectOfType<MobileUICtrl>();
			if (touch == null) Console.WriteLine("no touch buttons in this scene");
			else if (w[1] == "left") touch.moveLeft();
			else if (w[1] == "right") touch.moveRight();
			else if (w[1] == "jump") touch.Jump();
			else if (w[1] == "stop") touch.stop();
			else Console.WriteLine("press left|right|jump|stop");
			break;
		case "click":
			// A destroyed button converts to false, and one under an inactive parent fails
			// activeInHierarchy; the stored action is then called directly.
			if (!Scenes.Buttons.TryGetValue(w[1], out var button) || !button.button || !button.button.activeInHierarchy)
				Console.WriteLine("no button " + w[1] + " in this scene");
			else if (!button.button.GetComponent<Button>().enabled) Console.WriteLine("button " + w[1] + " is disabled");
			else button.click();
			break;
		case "touch":
			GameObject a = Find(w[1]), b = Find(w[2]);
			if (a == null || b == null) Console.WriteLine("no object " + (a == null ? w[1] : w[2]));
			else if (!Host.Contact(a.GetComponent<Collider2D>(), b.GetComponent<Collider2D>())) Console.WriteLine("no contact");
			break;
		case "show":
			// Joins the remaining words, so show Main Camera looks up the name Main Camera.
			string name = string.Join(" ", w, 1, w.Length - 1);
			GameObject o = Find(name);
			Rigidbody2D body = o ? o.GetComponent<Rigidbody2D>() : null;
			Console.WriteLine(o == null ? "no active object " + name : o.name + " at " + (Vector2)o.transform.position
				+ (body ? " v " + body.velocity : "") + " tag " + o.tag + " active " + o.activeSelf);
			break;
		default:
			Console.WriteLine("commands: frames N | key AXIS VALUE | press left|right|jump|stop | click NAME | touch A B | show NAME");
			break;
		}
	}

	/// <summary>An active scene object by name, or its copy made from a prefab.</summary>
	public static GameObject Find(string name) {
		// Instantiate names copies with a (Clone) suffix, so show spawned also finds
		// spawned(Clone).
		return GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
	}

	static string TextOf(string name) {
		GameObject o = GameObject.Find(name);
		return o ? o.GetComponent<Text>().text : "-";
	}

	static void Status() {
		GameObject health = GameObject.Find("health");
		PlayerCtrl player = UnityEngine.Object.FindObjectOfType<PlayerCtrl>();
		Console.WriteLine("[scene " + Host.ActiveScene + "] score " + TextOf("score") + " | coins " + TextOf("coins") + " | life " + TextOf("life")
			+ " | health " + (health ? ((RectTransform)health.transform).sizeDelta.x.ToString() : "-")
			+ " | player " + (player ? (Vector2)player.transform.position + " v " + player.GetComponent<Rigidbody2D>().velocity : "none")
			+ " | timeScale " + Time.timeScale);
	}
}
