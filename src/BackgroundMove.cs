/*
 * Scrolls two stacked background children downward each frame and wraps each one back up once it
 * falls out, so the backdrop looks endless. Start caches the first two children and gives both the
 * same random sprite before Update moves and wraps them.
 */
using UnityEngine;
using System;

public class BackgroundMove : MonoBehaviour
{
    public float bgPicsSpeed;
    public Sprite[] bgPics;
    private GameObject[] bgChildren;
    // Start is called before the first frame update
    void Start()
    {
        initBGPics();
        randomChangeBGPics();
    }

    // Update is called once per frame
    void Update()
    {
        moveBGPics();
        circulateTwoPic();   
    }

    private void circulateTwoPic()
    {
        float bgHeight = 25.6f;
        for (int i = 0; i < 2; i++)
        {
            if (bgChildren[i].transform.position.y < -bgHeight)
            {
                // Jumping up by twice the height puts the piece above its partner; e.g. y = -25.7
                // becomes 25.5.
                bgChildren[i].transform.position = new Vector3(
                    bgChildren[i].transform.position.x, 
                    bgChildren[i].transform.position.y + (bgHeight * 2), 
                    0);
            }
        }
    }

    private void moveBGPics() 
    {
        bgChildren[0].transform.Translate(Vector3.down * bgPicsSpeed * Time.deltaTime);
        bgChildren[1].transform.Translate(Vector3.down * bgPicsSpeed * Time.deltaTime);
    }
    private void initBGPics() 
    {
        int maxChildren = 2;
        bgChildren = new GameObject[maxChildren];
        for (int i = 0; i < maxChildren; i++)
        {
            bgChildren[i] = transform.GetChild(i).gameObject;
        }
    }
    private void randomChangeBGPics() 
    {
        int imgMax = bgPics.Length;
        // The int overload excludes imgMax, so index runs from 0 to Length-1; bgPics needs at
        // least one sprite.
        int index = UnityEngine.Random.Range(0,imgMax);
        for (int i = 0; i < 2; i++)
        {
            bgChildren[i].transform.GetComponent<SpriteRenderer>().sprite = bgPics[index];
        }
    }
}
