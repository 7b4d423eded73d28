/*
 * Holds the bullet pools for three plane previews and slides the panel sideways between them.
 * Awake fills seven ArrayLists from the children of pbs and deactivates each child. ImagePlane1
 * draws from the p1 lists and calls restoreP1B1 to restoreP1B3, whose coroutines add a bullet back
 * only after it has become inactive. Setting itemShowNo stops all three planes, starts the chosen
 * one, saves the choice in CURRENT_PLANE_NO and sets the target offset that Update moves toward.
 * Start restores the saved plane when its level preference is above 0.
 */
using UnityEngine;
using System.Collections;

public class PlaneScrollPanel : MonoBehaviour {

    private int mItemShowNo;
    private bool isFlipping;

    private Vector2 position;
    private Vector2 targetPosition;
    public ArrayList p1Bullets1;
    public ArrayList p1Bullets2;
    public ArrayList p1Bullets3;
    public ArrayList p2Bullets1;
    public ArrayList p2Bullets2;
    public ArrayList p3Bullets1;
    public ArrayList p3Bullets2;
    /// <summary>
    /// planes needs at least three entries carrying ImagePlane1, ImagePlane2 and ImagePlane3 in
    /// that order. pbs needs at least seven bullet parents.
    /// </summary>
    public GameObject[] planes;
    public GameObject[] pbs;

    public int itemShowNo
    {
        get { return mItemShowNo; }

        set
        {
            mItemShowNo = value;

            // Values other than 0, 1 and 2 are stored but change neither the attacks nor the
            // target.
            if (mItemShowNo == 0)
            {
                PlayerPrefs.SetInt("CURRENT_PLANE_NO", 0);

                // Every plane is stopped first, including the chosen one, so selecting the same
                // plane again does not start a second chain on top of the first.
                planes[0].GetComponent<ImagePlane1>().stopAttackEffect1();
                planes[1].GetComponent<ImagePlane2>().stopAttackEffect2();
                planes[2].GetComponent<ImagePlane3>().stopAttackEffect3();

                planes[0].GetComponent<ImagePlane1>().showAttackEffect1();
                targetPosition = new Vector2(0, 0);
            }
            else if (mItemShowNo == 1)
            {
                PlayerPrefs.SetInt("CURRENT_PLANE_NO", 1);

                planes[0].GetComponent<ImagePlane1>().stopAttackEffect1();
                planes[1].GetComponent<ImagePlane2>().stopAttackEffect2();
                planes[2].GetComponent<ImagePlane3>().stopAttackEffect3();

                planes[1].GetComponent<ImagePlane2>().showAttackEffect2();
                // Each page is 1440 units wide, so item 1 targets x = -1440 and item 2 targets
                // -2880.
                targetPosition = new Vector2(0 - 1 * 1440, 0);
            }
            else if (mItemShowNo == 2)
            {
                PlayerPrefs.SetInt("CURRENT_PLANE_NO", 2);

                planes[0].GetComponent<ImagePlane1>().stopAttackEffect1();
                planes[1].GetComponent<ImagePlane2>().stopAttackEffect2();
                planes[2].GetComponent<ImagePlane3>().stopAttackEffect3();

                planes[2].GetComponent<ImagePlane3>().showAttackEffect3();
                targetPosition = new Vector2(0 - 2 * 1440, 0);
            }
        }
    }

    void Awake()
    {
        // Pools are built in Awake so that they already exist when Start selects a plane and its
        // attack begins drawing from them.
        initBullets();
    }

	// Use this for initialization
	void Start () 
    {
        // A saved plane 1 or 2 is restored only when its level preference is above 0. Everything
        // else, including missing keys (which read as 0), falls back to plane 0.
        if (PlayerPrefs.GetInt("CURRENT_PLANE_NO") == 1 && PlayerPrefs.GetInt("PLANE_2_LEVEL") > 0)
        {
            itemShowNo = 1;
        }
        else if (PlayerPrefs.GetInt("CURRENT_PLANE_NO") == 2 && PlayerPrefs.GetInt("PLANE_3_LEVEL") > 0)
        {
            itemShowNo = 2;
        }
        else
        {
            itemShowNo = 0;
        }

        // Jumps straight to the chosen page. The first Update then finds the position already
        // equal to targetPosition, so the initial choice is not animated.
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0 - 1 * itemShowNo * 1440, 0);
	}
	
	// Update is called once per frame
	void Update () 
    {
        Vector2 position = transform.GetComponent<RectTransform>().anchoredPosition;

        if (position != targetPosition)
        {
            // The maximum step of 200 applies per frame and is not scaled by deltaTime. Moving
            // from 0 to -1440 therefore takes 8 frames: seven full steps plus 40.
            transform.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(position, targetPosition, 200f);
        }
	}

    public void restoreP1B1(GameObject obj, float time)
    {
        StartCoroutine(restoreB1(obj, time));
    }

    public void restoreP1B2(GameObject obj, float time)
    {
        StartCoroutine(restoreB2(obj, time));
    }

    public void restoreP1B3(GameObject obj, float time)
    {
        StartCoroutine(restoreB3(obj, time));
    }

    public void restoreP2B1(GameObject obj, float time)
    {
        StartCoroutine(restoreB4(obj, time));
    }

    public void restoreP3B1(GameObject obj, float time)
    {
        StartCoroutine(restoreB5(obj, time));
    }

    public void restoreP3B2(GameObject obj, float time)
    {
        StartCoroutine(restoreB6(obj, time));
    }

    public IEnumerator restoreB1(GameObject obj, float time)
    {
        // Negative delays are clamped to 0. A bullet that is still active is checked again every
        // 0.1 seconds by a fresh coroutine, and it is appended to its pool only once it is found
        // inactive.
        yield return new WaitForSeconds(time > 0 ? time : 0);

        if (!obj.activeSelf)
        {
            p1Bullets1.Add(obj);
        }
        else
        {
            StartCoroutine(restoreB1(obj, 0.1f));
        }
    }

    public IEnumerator restoreB2(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time > 0 ? time : 0);

        if (!obj.activeSelf)
        {
            p1Bullets2.Add(obj);
        }
        else
        {
            StartCoroutine(restoreB2(obj, 0.1f));
        }
    }

    public IEnumerator restoreB3(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time > 0 ? time : 0);

        if (!obj.activeSelf)
        {
            p1Bullets3.Add(obj);
        }
        else
        {
            StartCoroutine(restoreB3(obj, 0.1f));
        }
    }

    public IEnumerator restoreB4(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time > 0 ? time : 0);

        if (!obj.activeSelf)
        {
            p2Bullets1.Add(obj);
        }
        else
        {
            StartCoroutine(restoreB4(obj, 0.1f));
        }
    }

    public IEnumerator restoreB5(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time > 0 ? time : 0);

        if (!obj.activeSelf)
        {
            p3Bullets1.Add(obj);
        }
        else
        {
            StartCoroutine(restoreB5(obj, 0.1f));
        }
    }

    public IEnumerator restoreB6(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time > 0 ? time : 0);

        if (!obj.activeSelf)
        {
            p3Bullets2.Add(obj);
        }
        else
        {
            StartCoroutine(restoreB6(obj, 0.1f));
        }
    }

    private void initBullets()
    {
        // Each child starts inactive and available. Pool order follows child order, which is also
        // the order in which bullets are drawn from index 0.
        p1Bullets1 = new ArrayList();

        foreach (Transform child in pbs[0].transform)
        {
            child.gameObject.SetActive(false);
            p1Bullets1.Add(child.gameObject);
        }

        p1Bullets2 = new ArrayList();

        foreach (Transform child in pbs[1].transform)
        {
            child.gameObject.SetActive(false);
            p1Bullets2.Add(child.gameObject);
        }

        p1Bullets3 = new ArrayList();

        foreach (Transform child in pbs[2].transform)
        {
            child.gameObject.SetActive(false);
            p1Bullets3.Add(child.gameObject);
        }

        p2Bullets1 = new ArrayList();

        foreach (Transform child in pbs[3].transform)
        {
            child.gameObject.SetActive(false);
            p2Bullets1.Add(child.gameObject);
        }

        p2Bullets2 = new ArrayList();

        foreach (Transform child in pbs[4].transform)
        {
            child.gameObject.SetActive(false);
            p2Bullets2.Add(child.gameObject);
        }

        p3Bullets1 = new ArrayList();

        foreach (Transform child in pbs[5].transform)
        {
            child.gameObject.SetActive(false);
            p3Bullets1.Add(child.gameObject);
        }

        p3Bullets2 = new ArrayList();

        foreach (Transform child in pbs[6].transform)
        {
            child.gameObject.SetActive(false);
            p3Bullets2.Add(child.gameObject);
        }
    }
}
