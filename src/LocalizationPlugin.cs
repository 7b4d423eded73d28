/*
 * Loads three key=value translation files into static dictionaries on Awake and looks up strings
 * by the device's system language, falling back to the key itself. Share and advice texts are
 * built from these lookups plus store links. On a Chinese or Japanese device, a lookup before
 * Awake has run hits a null dictionary; other languages never touch the dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationPlugin : MonoBehaviour {

	public enum SocialPlatform {
		Facebook,
		Twitter,
		SinaWeibo
	}
	
	public TextAsset ChineseSimplifiedText;
	public TextAsset ChineseTraditionText;

	public TextAsset JapaneseText;
	
	/// <summary>
	/// These are static and shared by every caller, and each Awake replaces them.
	/// </summary>
	static Dictionary<string, string> ChineseSimplifiedDictionary;
	static Dictionary<string, string> ChineseTraditionalDictionary;
	static Dictionary<string, string> JapaneseDictionary;

	public static string APP_NAME = "ShootyPlane";
	public static string IOS_APP_ID = "YOUR_IOS_APP_ID";
	/// <summary>
	/// Static initializers run in textual order, so IOS_APP_ID is already set when it is joined
	/// here.
	/// </summary>
	public static string APP_STORE_ADDRESS = "http://itunes.apple.com/app/id" + IOS_APP_ID;

	public static string ANDROID_PACKAGE_NAME = "com.quatato." + APP_NAME;
	public static string GOOGLE_PLAY_ADDRESS = "http://play.google.com/store/apps/details?id=" + ANDROID_PACKAGE_NAME;

	public static string getAppName ()
	{
		// The app name itself goes through translation, so a table may rename it.
		return getLocalString(APP_NAME);
	}

	void Awake ()
	{
		// Fresh dictionaries on each Awake keep a second instance from failing on duplicate Add.
		ChineseSimplifiedDictionary = new Dictionary<string, string>();
		ChineseTraditionalDictionary = new Dictionary<string, string>();

		JapaneseDictionary = new Dictionary<string, string>();

		parseLocalizationDictionaries();
	}
	
	private void parseLocalizationDictionaries() {
		string csAllText = ChineseSimplifiedText.text;
		
		// Splits on '\n' only, so any '\r' stays at the end of the value. Lines are not trimmed,
		// so spaces around '=' become part of the key or value.
		string[] csAllLines = csAllText.Split(new char[] {'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		
		foreach (string eachLine in csAllLines) {
			// Each line needs an '='; empty lines are skipped, a '='-less line throws
			// IndexOutOfRange. Text after a second '=' is dropped.
			string[] keyValue = eachLine.Split('=');
			
			string key = keyValue[0];
			string value = keyValue[1];
			
			// Add throws if a key repeats within the same file.
			ChineseSimplifiedDictionary.Add(key, value);
		}

		string ctAllText = ChineseTraditionText.text;
		
		string[] ctAllLines = ctAllText.Split(new char[] {'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		
		foreach (string eachLine in ctAllLines) {
			// Same parsing rules as the Simplified Chinese file.
			string[] keyValue = eachLine.Split('=');
			
			string key = keyValue[0];
			string value = keyValue[1];
			
			ChineseTraditionalDictionary.Add(key, value);
		}
		
		string japAllText = JapaneseText.text;
		string[] japAllLines = japAllText.Split(new char[] {'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		
		foreach (string eachLine in japAllLines) {
			string[] keyValue = eachLine.Split('=');
			
			string key = keyValue[0];
			string value = keyValue[1];
			
			JapaneseDictionary.Add(key, value);
		}
	}

	public static string getAdviceString ()
	{
		string appName = LocalizationPlugin.getAppName();
		
		// The translated template must keep {0}. On an untranslated device this gives "If you have
		// some advice about ShootyPlane , please write here:".
		string adviceString = string.Format(LocalizationPlugin.getLocalString("If you have some advice about {0} , please write here:"), appName);

		return adviceString;
	}
	
	public static string getShareString (SocialPlatform socialPlatform)
	{
		string appName = string.Empty;
		// Twitter and Facebook get "#ShootyPlane"; SinaWeibo gets the name wrapped as
		// "#ShootyPlane#".
		if (socialPlatform == SocialPlatform.Twitter || socialPlatform == SocialPlatform.Facebook)
		{
			appName = "#" + LocalizationPlugin.getAppName();
		} else
		{
			appName = "#" + LocalizationPlugin.getAppName() + "#";
		}

		string shareString = string.Format(LocalizationPlugin.getLocalString("I am playing {0} , it's awesome!"), appName);
		
		// Each store link goes on its own line after the message.
		string appStore = "\nApp Store: " + LocalizationPlugin.APP_STORE_ADDRESS;
		string googlePlay = "\nGoogle Play: " + LocalizationPlugin.GOOGLE_PLAY_ADDRESS;

		shareString = shareString + appStore + googlePlay;

		return shareString;
	}

	public static string getShareScoreString (int score, SocialPlatform socialPlatform)
	{
		string appName = string.Empty;
		if (socialPlatform == SocialPlatform.Twitter || socialPlatform == SocialPlatform.Facebook)
		{
			appName = "#" + LocalizationPlugin.getAppName();
		} else
		{
			appName = "#" + LocalizationPlugin.getAppName() + "#";
		}

		string shareString = string.Format(LocalizationPlugin.getLocalString("I just got {0} scores in {1} , it's awesome!"), score, appName);
		
		string appStore = "\nApp Store: " + LocalizationPlugin.APP_STORE_ADDRESS;
		string googlePlay = "\nGoogle Play: " + LocalizationPlugin.GOOGLE_PLAY_ADDRESS;

		shareString = shareString + appStore + googlePlay;
		
		return shareString;
	}

	public static string getLocalString (string aString)
	{
		// Chinese and ChineseSimplified share the Simplified table.
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified
		    || Application.systemLanguage == SystemLanguage.Chinese)
		{
			if (ChineseSimplifiedDictionary.ContainsKey(aString))
			{
				return ChineseSimplifiedDictionary[aString];
			}
		} else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			if (ChineseTraditionalDictionary.ContainsKey(aString))
			{
				return ChineseTraditionalDictionary[aString];
			}
		} else if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			if (JapaneseDictionary.ContainsKey(aString))
			{
				return JapaneseDictionary[aString];
			}
		}

		// A missing translation for "Next2" falls back to "Next" instead of the key.
		if (aString == "Next2")
		{
			return "Next";
		}

		// Any other untranslated or non-CJK string comes back unchanged.
		return aString;
	}
}
