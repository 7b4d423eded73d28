using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scene builders, builds Menu and plays it from typed commands, one a
/// line. Time passes only through the commands: a frame after each input, S seconds for wait.
/// </summary>
public static class Program {

	public static void Main(){
		Scenes.register();
		Host.loadScene("Menu");
		Host.runFrame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line);
			run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
	}

	static void run(string[] words){
		switch (words[0]) {
		case "click":
			click(words[1]);
			Host.runFrame();
			break;
		case "touch":
			Host.touchDown(number(words[1]), number(words[2]));
			Host.runFrame();
			break;
		case "drag":
			Host.touchMove(number(words[1]), number(words[2]));
			Host.runFrame();
			break;
		case "release":
			Host.touchUp();
			Host.runFrame();
			break;
		case "key":
			Host.pressKey(Enum.Parse<KeyCode>(words[1]));
			Host.runFrame();
			break;
		case "wait":
			Host.runSeconds(number(words[1]));
			break;
		case "show":
			foreach (GameObject obj in Host.objects()) {
				Text text = obj.GetComponent<Text>();
				if (text != null && obj.activeInHierarchy) {
					Console.WriteLine(obj.name + ": " + text.text);
				}
			}
			break;
		case "prefs":
			SortedDictionary<string, int> prefs = new SortedDictionary<string, int>(Host.prefs());
			foreach (KeyValuePair<string, int> pref in prefs) {
				Console.WriteLine(pref.Key + "=" + pref.Value);
			}
			break;
		case "count":
			Console.WriteLine(GameObject.FindGameObjectsWithTag(words[1]).Length);
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
	}

	/// <summary>
	/// Calls onClick() of every script on the active object named name, as the engine does for an
	/// interactable button.
	/// </summary>
	public static void click(string name){
		GameObject target = Host.objects().Find(obj => obj.name == name && obj.activeInHierarchy);
		if (target == null) {
			Console.WriteLine("no active object named " + name);
			return;
		}
		Button button = target.GetComponent<Button>();
		if (button == null || !button.interactable) {
			Console.WriteLine(name + " is not interactable");
			return;
		}
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) {
			MethodInfo onClick = script.GetType().GetMethod("onClick", Type.EmptyTypes);
			if (onClick != null) {
				onClick.Invoke(script, null);
			}
		}
	}

	static float number(string word){
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
