/*
 * Hides the purchase progress panel that BuyCoinsButton opens during a coin purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseProcessButton : MonoBehaviour {
    public GameObject processPanel;

    public void onClick(){
		processPanel.SetActive (false);
	}
}
