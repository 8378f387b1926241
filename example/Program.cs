// The start: plays the engine's part. It builds the levels (Levels.cs), runs frames and reads
// commands from standard input, one a line, until the input ends or the game quits:
//   click NAME    presses the mouse on the named object for a frame and releases it on the next
//   key NAME      a key (a KeyCode name, or 1 to 5) or a button (Restart) for one frame
//   roll SLOT     puts the ball, falling slowly, at the slot tagged SLOT, once it has appeared
//   wait SECONDS  runs frames
//   show          prints the level, whether the game is paused, and what is shown
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	public static void Main() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		FrameRunner.buildLevel = Levels.Build;
		FrameRunner.Load(0);
		string line;
		while (!FrameRunner.quit && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line);
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
			switch (command) {
				case "click": Click(argument); break;
				case "key": FrameRunner.Press(argument); FrameRunner.Frame(); break;
				case "roll": Roll(argument); break;
				case "wait": Wait(float.Parse(argument, CultureInfo.InvariantCulture)); break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command: " + command); break;
			}
		}
	}

	private static void Click(string name) {
		GameObject target = Find(name);
		if (target == null) {
			Console.WriteLine("nothing shown is named " + name);
			return;
		}
		Camera camera = CameraOf(target);
		Vector2 point = camera == null ? new Vector2(0, 0) : (Vector2)(target.transform.position - camera.transform.position);
		FrameRunner.Mouse(point, true);
		FrameRunner.Frame();
		FrameRunner.Mouse(point, false);
		FrameRunner.Frame();
	}

	private static void Roll(string slotTag) {
		GameObject slot = GameObject.FindGameObjectWithTag(slotTag);
		BallScript ball = UnityEngine.Object.FindObjectOfType<BallScript>();
		if (slot == null || ball == null) {
			Console.WriteLine("no ball or no slot tagged " + slotTag);
			return;
		}
		// A ball that is still appearing at the spawn point rolls once it has appeared.
		for (int i = 0; i < 50 && !ball.rigidbody.useGravity; i++) {
			FrameRunner.Frame();
		}
		ball.transform.position = slot.transform.position + new Vector3(0, 0.05f, 0);
		ball.rigidbody.velocity = new Vector3(0, -0.5f, 0);
		FrameRunner.Frame();
	}

	private static void Wait(float seconds) {
		for (int i = 0; i < Math.Round(seconds / FrameRunner.frameTime) && !FrameRunner.quit; i++) {
			FrameRunner.Frame();
		}
	}

	private static void Show() {
		Console.WriteLine("level " + Application.loadedLevel + ", paused: " + (Settings.IsPaused() ? "yes" : "no") + ", volume " + AudioListener.volume);
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) {
			GameObject go = t.gameObject;
			Renderer renderer = go.renderer;
			GUITexture guiTexture = go.guiTexture;
			GUIText guiText = go.GetComponent<GUIText>();
			bool shown = (renderer != null && renderer.enabled) || (guiTexture != null && guiTexture.enabled) || (guiText != null && guiText.enabled);
			Camera camera = CameraOf(go);
			if (!shown || (camera != null && !camera.enabled)) {
				continue;
			}
			string line = "  " + go.name;
			TextMesh textMesh = go.GetComponent<TextMesh>();
			if (textMesh != null) {
				line += " \"" + textMesh.text + "\"";
			}
			if (guiText != null) {
				line += " \"" + guiText.text + "\"";
			}
			if (guiTexture != null) {
				line += " image " + guiTexture.texture;
			}
			if (renderer != null) {
				Material material = renderer.sharedMaterial;
				if (material.color.a < 1) {
					line += string.Format(" alpha {0:0.00}", material.color.a);
				}
				if (material.mainTexture != null) {
					line += " texture " + material.mainTexture;
				}
				foreach (var value in material.floats) {
					line += string.Format(" {0} {1:0.00}", value.Key, value.Value);
				}
			}
			if (go.transform.rotation.w < 0.9999f) {
				line += " rotation " + go.transform.rotation;
			}
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// The active object of that name; one that an enabled camera shows comes first.
	/// </summary>
	private static GameObject Find(string name) {
		GameObject found = null;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) {
			GameObject go = t.gameObject;
			if (go.name == name) {
				Camera camera = CameraOf(go);
				if (camera == null || camera.enabled) {
					return go;
				}
				found = found ?? go;
			}
		}
		return found;
	}

	private static Camera CameraOf(GameObject go) {
		for (Transform t = go.transform; t != null; t = t.parent) {
			if (t.camera != null) {
				return t.camera;
			}
		}
		return null;
	}
}
