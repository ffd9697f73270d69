// Does the Unity engine's part for the game: loads the scene in code, then runs one frame for each
// line of standard input and prints what the GUI drew and what the scene holds.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Moteur {
	// The scene as the Unity scene would hold it; the prefabs stay out of it.
	public static void Load() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		GameObject.scene.Clear();
		Time.time = 0;
		Application.quitCalled = false;
		var quille = new GameObject("quille") { tag = "quille" };
		quille.AddComponent<GestionQuille>();
		var boule = new GameObject("boule") { tag = "boule" };
		boule.AddComponent<GestionBalle>();
		var menu = new GameObject("Menu");
		menu.transform.position = new Vector3(3, 1, -10);
		var monMenu = menu.AddComponent<MonMenu>();
		monMenu.cubeToInstantiate = quille;
		monMenu.boule = boule;
		foreach (var field in typeof(MonMenu).GetFields().Where(f => f.FieldType == typeof(Texture))) {
			field.SetValue(monMenu, new Texture { name = field.Name });
		}
		GameObject.scene.Add(new GameObject("Depart"));
		GameObject.scene.Add(menu);
		foreach (var g in GameObject.scene.ToList()) {
			g.SendMessage("Start");
		}
	}

	// One frame: "click X Y" (from the top left), "key NAME", "hit NAME NAME", "wait SECONDS" or nothing.
	public static string[] Frame(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var word = words.FirstOrDefault();
		Input.leftClick = word == "click";
		Input.keyDown = word == "key" ? Enum.Parse<KeyCode>(words[1]) : KeyCode.None;
		if (Input.leftClick) {
			Input.mousePosition = new Vector3(float.Parse(words[1]), Screen.height - float.Parse(words[2]), 0);
		}
		Time.time += word == "wait" ? float.Parse(words[1]) : 0.02f;
		GameObject.scene.RemoveAll(g => g.destroyAt <= Time.time);
		if (word == "hit") {
			var a = GameObject.scene.FirstOrDefault(g => g.name == words[1]);
			var b = GameObject.scene.FirstOrDefault(g => g.name == words[2] && g != a);
			if (a != null && b != null) {
				a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
				b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
			}
		}
		GUI.drawn.Clear();
		foreach (var g in GameObject.scene.ToList()) {
			g.SendMessage("Update");
		}
		foreach (var g in GameObject.scene.ToList()) {
			g.SendMessage("OnGUI");
		}
		var counts = GameObject.scene.GroupBy(g => g.name).Select(n => n.Count() + " " + n.Key);
		var pushed = GameObject.scene.Where(g => g.rigidbody.force.x != 0 || g.rigidbody.force.z != 0)
			.Select(g => g.name + " pushed " + g.rigidbody.force);
		return new[] { "GUI: " + string.Join(" ", GUI.drawn), "Scene: " + string.Join(", ", counts.Concat(pushed)) };
	}

	static void Main() {
		Load();
		string line;
		while (!Application.quitCalled && (line = Console.ReadLine()) != null) {
			Console.WriteLine(string.Join(Environment.NewLine, Frame(line)));
		}
	}
}
