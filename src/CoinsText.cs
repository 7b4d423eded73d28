/*
 * Shows the stored coin total once at start; later changes to it are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsText : MonoBehaviour {

	Text coinsText;

	void Start () {
		coinsText = transform.GetComponent<Text>();
		
		coinsText.text = "" + PlayerPrefs.GetInt("CURRENT_COINS");
	}
}
