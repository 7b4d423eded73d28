/*
 * Drifts three cloud children left and slightly down at different speeds once the game has begun,
 * respawning any that pass the left edge just beyond the right edge. Start measures the screen
 * corner in world units before placing the clouds, and both later steps use it.
 */
using UnityEngine;

public class CloudsMove : MonoBehaviour
{
    private int children = 3, lastRandomY;
    private GameObject[] cloudsChildren;
    private Vector2 screenRightTopPoint;
    private float cloud1Speed = 0.5f, cloud2Speed = 0.6f, cloud3Speed = 0.9f;


    // Start is called before the first frame update
    void Start()
    {
        screenRightTopPoint = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        initCloudPics();
    }

    // Update is called once per frame
    void Update()
    {
        moveCloudPics();
        circulateCloudPics();
    }

    private void circulateCloudPics() 
    {
        for (int i = 0; i < children;i++) 
        {
            // Off-screen test: the mirrored x of the right edge is the left edge, less one unit of
            // margin.
            if (cloudsChildren[i].transform.position.x < -screenRightTopPoint.x - 1.0f) 
            {
                // Both arguments are ints, so the new x offset is a whole number from 0 to 4.
                float newX = UnityEngine.Random.Range(0,5);
                float newY = UnityEngine.Random.Range(-2, screenRightTopPoint.y - 1.0f);
                cloudsChildren[i].transform.position = new Vector3(
                    screenRightTopPoint.x + newX,
                    newY,
                    0);
            }
        }
    }
    private void moveCloudPics()
    {
        // Clouds hold still until the stored flag is nonzero, while the wrap check in Update still
        // runs.
        if (PlayerPrefs.GetInt("IS_GAME_BEGIN") == 0) 
        {
            return;
        }
        cloudsChildren[0].transform.Translate(new Vector3(-cloud1Speed, -0.5f) * Time.deltaTime);
        cloudsChildren[1].transform.Translate(new Vector3(-cloud2Speed, -0.5f) * Time.deltaTime);
        cloudsChildren[2].transform.Translate(new Vector3(-cloud3Speed, -0.5f) * Time.deltaTime);
    }

    private void initCloudPics() 
    {
        cloudsChildren = new GameObject[children];
        int ceilHalf = (int)(screenRightTopPoint.y / 3f);
        // E.g. a top edge at y = 5 gives ceilHalf 1 and Range(-1, 0), which only returns -1; the
        // clouds then sit at y 0, -3 and -6.
        int randomY = UnityEngine.Random.Range(-ceilHalf, ceilHalf - 1);
        // lastRandomY starts at 0 and this runs once, so only 0 is bumped to 1.
        if (randomY == lastRandomY) 
        {
            randomY += 1;
        }
        lastRandomY = randomY;
        for (int i = 0; i < children; i++) 
        {
            float randomX = UnityEngine.Random.Range(2, 5);
            float newY = randomY * i * 3f;
            cloudsChildren[i] = transform.GetChild(i).gameObject;
            cloudsChildren[i].transform.position = new Vector3(screenRightTopPoint.x + randomX, newY, 0);
        }
    }
}
