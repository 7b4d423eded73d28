/*
 * Moves the object along bDirection at bSpeed units per second each frame, deactivating it once
 * its local y exceeds 1.0.
 */
using UnityEngine;

public class B1 : MonoBehaviour {

    public float bSpeed;
    public Vector3 bDirection;

    // Update is called once per frame
    void Update()
    {
        transform.Translate(bDirection * Time.deltaTime * bSpeed);
        boundaryCheck();
    }

    private void boundaryCheck()
    {
        if (transform.localPosition.y > 1.0f)
        {
            gameObject.SetActive(false);
        }
    }
}
