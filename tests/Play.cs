using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one global state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and empty PlayerPrefs in a folder of its own, builds the
/// scenes with the start's builders and drives them as the start does.
/// </summary>
public abstract class Play : IDisposable {

	protected readonly string folder = Path.Combine(Path.GetTempPath(), "shooter-tests", Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play(){
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		Host.reset(0);
		Scenes.register();
		StoreInventory.setMarketPays(false);
		NativeClient.setSignInFails(false);
		Advertisement.reset();
		Console.SetOut(output);
	}

	public void Dispose(){
		Console.SetOut(console);
		Environment.SetEnvironmentVariable("LANG", null);
		if (Directory.Exists(folder)) {
			Directory.Delete(folder, true);
		}
	}

	/// <summary>What the game and its services printed so far.</summary>
	protected string printed { get { return output.ToString(); } }

	protected static void click(string name){
		Program.click(name);
		Host.runFrame();
	}

	protected static void wait(float seconds){
		Host.runSeconds(seconds);
	}

	protected static void touch(float x, float y){
		Host.touchDown(x, y);
		Host.runFrame();
	}

	protected static void drag(float x, float y){
		Host.touchMove(x, y);
		Host.runFrame();
	}

	protected static void release(){
		Host.touchUp();
		Host.runFrame();
	}

	/// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
	protected static bool within(float seconds, Func<bool> condition){
		for (float time = 0; time < seconds; time += Host.frameTime) {
			if (condition()) {
				return true;
			}
			Host.runFrame();
		}
		return condition();
	}

	protected static GameObject find(string name){
		return Host.objects().Find(obj => obj.name == name && obj.activeInHierarchy);
	}

	protected static string text(string name){
		return find(name).GetComponent<Text>().text;
	}

	protected static int pref(string key){
		return PlayerPrefs.GetInt(key);
	}

	protected static int count(string tag){
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}

	protected static bool interactable(string name){
		return Host.objects().Find(obj => obj.name == name).GetComponent<Button>().interactable;
	}

	/// <summary>Builds the menu and shows its first frame, as the start does.</summary>
	protected static void openMenu(){
		Host.loadScene("Menu");
		Host.runFrame();
	}

	/// <summary>From the menu's StartButton into the game.</summary>
	protected static void startGame(){
		openMenu();
		click("StartButton");
	}

	/// <summary>Touches to begin at once, keeping the finger down.</summary>
	protected static void beginHolding(float x, float y){
		startGame();
		touch(x, y);
		release();
		touch(x, y);
	}

	protected static GameObject activeBoss(){
		return find("UsingEnemies").transform.Cast<Transform>().Select(child => child.gameObject)
			.FirstOrDefault(child => child.activeSelf && child.GetComponent<Boss1>() != null);
	}

	/// <summary>Nothing can hit the planes, so a run lasts as long as a test needs.</summary>
	protected static void untouchable(){
		foreach (Transform plane in find("Player").transform) {
			UnityEngine.Object.Destroy(plane.GetComponent<Collider2D>());
		}
		Host.runFrame();
	}
}
