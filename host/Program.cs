// The engine's part: registers and builds the two levels, runs frames at a fixed step, reads typed
// commands from standard input and prints the screen after each.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	static StringWriter log = new StringWriter();

	public static int Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
			if (args[i] == "--seed") UnityEngine.Random.seed = int.Parse(args[i + 1]);
		}
		TextWriter console = Console.Out;
		Engine.Out = log;
		Scene.register();
		Engine.LoadLevel("loading");
		frames(1);
		console.Write(screen());
		frames(30);
		console.Write(screen());
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			console.WriteLine("> " + line);
			try {
				if (!command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) break;
			}
			catch (Exception e) {
				log.WriteLine("Error: " + (e.InnerException ?? e).Message);
			}
			console.Write(screen());
		}
		return 0;
	}

	static void frames(int n)
	{
		for (int i = 0; i < n && !Engine.quitRequested; ++i) Engine.Frame();
	}

	static bool command(string[] w)
	{
		switch (w[0]) {
			case "tap":
				GameObject target = find(w[1]);
				if (target == null) return true;
				// A button the game disabled, named after the message it sends, takes no tap.
				UIButton button = target.transform.Find(w[2])?.GetComponent<UIButton>();
				if (button != null && !button.isEnabled) {
					log.WriteLine("Error: " + w[1] + " " + w[2] + " is disabled");
					return true;
				}
				if (w.Length > 3) target.SendMessage(w[2], arg(w[3]));
				else target.SendMessage(w[2]);
				break;
			case "slide":
				target = find(w[1]);
				if (target == null) return true;
				target.GetComponent<UISlider>().value = float.Parse(w[2]);
				break;
			case "press":
				if (started(DCObjectType.pauseMenu) != null) {
					log.WriteLine("Error: the pause menu covers the fire button");
					return true;
				}
				target = find("aimSystem");
				if (target == null) return true;
				target.SendMessage("OnPress", bool.Parse(w[1]));
				break;
			case "drag":
				Input.mousePosition += new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(w[1]), float.Parse(w[2]), -1);
				break;
			case "key":
				Input.PressKey(KeyCode.Escape);
				break;
			case "hit":
				hit(w);
				break;
			case "wait":
				// Frames take real time while a download runs, as on a device; else they run at once.
				for (int i = Mathf.RoundToInt(float.Parse(w[1]) / Engine.frameStep); i > 0 && !Engine.quitRequested; --i) {
					if (WWW.inFlight) System.Threading.Thread.Sleep((int)(Engine.frameStep * 1000));
					Engine.Frame();
				}
				return true;
			case "show":
				return true;
			case "quit":
				return false;
			default:
				log.WriteLine("Error: unknown command " + w[0]);
				return true;
		}
		frames(5);
		return true;
	}

	static object arg(string s)
	{
		int n;
		if (int.TryParse(s, out n)) return n;
		bool b;
		if (bool.TryParse(s, out b)) return b;
		return s;
	}

	// Started and not hidden by an inactive parent: what a player sees.
	static bool isShown(DCObject o)
	{
		return o != null && o.isStarted && o.gameObject.activeInHierarchy;
	}

	static DCObject started(DCObjectType type)
	{
		return DCObjectProvider.Instance.objectList.FirstOrDefault(o => isShown(o) && o.objectType == type);
	}

	/// <summary>
	/// A started, shown DCObject of that type, or a shown child of it named by a path:
	/// shop/guns/gunSlot1; else null, with an error line.
	/// </summary>
	static GameObject find(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		DCObject obj = started((DCObjectType)Enum.Parse(typeof(DCObjectType), parts[0]));
		Transform t = obj == null ? null : parts.Length > 1 ? obj.transform.Find(parts[1]) : obj.transform;
		if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
		log.WriteLine("Error: " + path + " is not shown");
		return null;
	}

	/// <summary>
	/// What physics would report: the bullet in flight meets the n-th active target of a type
	/// (and its bullseye when asked), or the wall.
	/// </summary>
	static void hit(string[] w)
	{
		ArrowControl arrow = GameControl.Instance.currentArrow;
		if (arrow == null || !arrow.gameObject.activeInHierarchy) {
			log.WriteLine("Error: no bullet in flight");
			return;
		}
		Collider other;
		if (w[1] == "wall") {
			other = Scene.wall;
		}
		else {
			DCObjectType type = (DCObjectType)Enum.Parse(typeof(DCObjectType), w[1]);
			int n = w.Length > 2 && char.IsDigit(w[2][0]) ? int.Parse(w[2]) : 0;
			TargetControl target = DCObjectProvider.Instance.objectList.OfType<TargetControl>()
				.Where(t => isShown(t) && t.objectType == type).ElementAtOrDefault(n);
			if (target == null) {
				log.WriteLine("Error: no active " + w[1] + " " + n);
				return;
			}
			bottleControl bottle = target as bottleControl;
			if (w.Contains("bullseye") && bottle != null && bottle.bullsEyeControl != null) {
				bottle.bullsEyeControl.gameObject.SendMessage("OnCollisionEnter", new Collision(arrow.collider, new ContactPoint[0]));
			}
			other = target.collider;
		}
		arrow.gameObject.SendMessage("OnCollisionEnter", new Collision(other, new ContactPoint[0]));
	}

	static readonly Regex markup = new Regex(@"\[([0-9a-fA-F]{6}|-)\]");

	/// <summary>
	/// Each started DCObject with the text of its active labels and the sprite names the code set,
	/// then what was printed since the last screen.
	/// </summary>
	public static string screen()
	{
		StringWriter s = new StringWriter();
		s.WriteLine("-- screen --");
		DCObject[] shown = DCObjectProvider.Instance == null ? new DCObject[0] :
			DCObjectProvider.Instance.objectList.Where(isShown).ToArray();
		foreach (DCObject o in shown) {
			var texts = o.GetComponentsInChildren<UIWidget>()
				.Where(w => w.enabled && owner(w.transform, shown) == o)
				.Select(w => w is UILabel ? ((UILabel)w).text : w is UISprite ? ((UISprite)w).spriteName : "")
				.Where(t => !string.IsNullOrEmpty(t))
				.Select(t => markup.Replace(t, "").Replace("\n", " "));
			s.WriteLine(o.objectType + ": " + string.Join(" | ", texts));
		}
		foreach (LoadingPageControl page in Engine.AllObjects.Select(g => g.GetComponent<LoadingPageControl>()).Where(c => c != null)) {
			s.WriteLine("loadingPage: " + page.percentLabel.text);
		}
		GameControl gc = Engine.AllObjects.Select(g => g.GetComponent<GameControl>()).FirstOrDefault(c => c != null);
		if (gc != null && gc.mainTitleBGM != null && gc.mainTitleBGM.audio.isPlaying) {
			s.WriteLine("bgm: volume " + gc.mainTitleBGM.audio.volume + ", sound volume " + AudioListener.volume);
		}
		string printed = log.ToString();
		log.GetStringBuilder().Clear();
		if (printed.Length > 0) s.Write("-- printed --" + Environment.NewLine + printed);
		return s.ToString();
	}

	static DCObject owner(Transform t, DCObject[] shown)
	{
		for (; t != null; t = t.parent) {
			DCObject o = t.GetComponent<DCObject>();
			if (o != null && shown.Contains(o)) return o;
		}
		return null;
	}
}
