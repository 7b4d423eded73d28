/*
 * On start, replaces the attached Text's content with its translation, first shrinking the font to
 * three quarters for Chinese or Japanese.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizePlugin : MonoBehaviour {
	
	void Start () {

		if (Application.systemLanguage == SystemLanguage.ChineseSimplified || 
		    Application.systemLanguage == SystemLanguage.Chinese) {
			// The cast truncates: size 30 gives 90 / 4.0 = 22.5, which becomes 22.
			GetComponent<Text>().fontSize = (int)(GetComponent<Text>().fontSize * 3 / 4.0f);
		} else if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			GetComponent<Text>().fontSize = (int)(GetComponent<Text>().fontSize * 3 / 4.0f);
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			GetComponent<Text>().fontSize = (int)(GetComponent<Text>().fontSize * 3 / 4.0f);
		}

		GetComponent<Text>().text = LocalizationPlugin.getLocalString(GetComponent<Text>().text);
	}
}
