/*
 * Each time the panel is enabled it picks a random gift and saves the new coin total at once. It
 * then animates the shown total upward in about 30 steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPanel : MonoBehaviour
{

    public Text giftText;
    public Text coinText;

    public Animator giftAnim;

    public AudioSource giftScoreSound;
    public AudioSource giftSound;

    int giftCoins = 0;
    int addCoins = 0;
    int currentCoins = 0;
    int targetCoins = 0;

    void OnEnable()
    {

        if (PlayerPrefs.GetInt("GIFT_OPTION") == 0)
        {
            // Random.Range with ints excludes the upper bound, so this gives 1500 to 2500.
            giftCoins = Random.Range(1500, 2501);
        } else
        {
            giftCoins = Random.Range(500, 1501);
        }

        currentCoins = PlayerPrefs.GetInt("CURRENT_COINS");

        // The step size: a gift of 2000 gives 66 coins a tick.
        addCoins = giftCoins / 30;

        giftText.text = "" + giftCoins;

        targetCoins = currentCoins + giftCoins;

        // The total is saved before the animation, so the coins are kept even if the panel closes
        // mid-count.
        PlayerPrefs.SetInt("CURRENT_COINS", targetCoins);

        InvokeRepeating("addCoinsAnim", 0.4f, 0.04f);

        giftSound.Play();
    }

    public void addCoinsAnim()
    {
        // The count stops once it is within one step plus 5 of the target, then snaps to the exact
        // target.
        if (currentCoins < targetCoins - addCoins - 5)
        {
            currentCoins += addCoins;
            
            coinText.text = "" + currentCoins;

            giftScoreSound.Play();
        } else
        {
            coinText.text = "" + targetCoins;

            CancelInvoke("addCoinsAnim");
        }
    }
}
