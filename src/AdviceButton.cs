/*
 * Forwards a click on this button to the advice plugin.
 */
using UnityEngine;

public class AdviceButton : MonoBehaviour {
    public void onClick()
    {
        AdvicePlugin.advice();
    }
}
