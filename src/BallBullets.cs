/*
 * Turns the object about the z axis in response to single-finger drags. Each Moved touch event
 * looks at how far the finger travelled since the previous event and turns by a fixed 7 degrees
 * per event. Up and left drags raise the angle, while down and right drags lower it. The touch
 * phase is read from Input.touches, but the positions are read from Input.mousePosition.
 */
using UnityEngine;

public class BallBullets : MonoBehaviour {

    private float baseX;
    private float baseY;
    private float mouseX;
    private float mouseY;

    private float rotSpeed;
    private float rotAngle;

	// Use this for initialization
	void Awake () 
    {
        rotAngle = 0;
        rotSpeed = 7f;
	}
	
	// Update is called once per frame
	void Update () 
    {
        ballFloating();
	}

    private void ballFloating()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                baseX = Input.mousePosition.x;
                baseY = Input.mousePosition.y;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                mouseX = Input.mousePosition.x - baseX;
                mouseY = Input.mousePosition.y - baseY;

                float compareAbsX = Mathf.Abs(mouseX);
                float compareAbsY = Mathf.Abs(mouseY);

                // gap decides which axis dominates. A drag of (5, -12) gives gap -7, so the
                // vertical branch runs and, because mouseY is negative, downVertical is called. An
                // exact tie (gap 0) turns nothing.
                float gap = compareAbsX - compareAbsY;

                if (gap > 0)
                {
                    if (mouseX > 0)
                    {
                        rightHorizontal();
                    }
                    else if (mouseX < 0)
                    {
                        leftHorizontal();
                    }
                }
                else if (gap < 0)
                {
                    if (mouseY > 0)
                    {
                        upVertical();
                    }
                    else if (mouseY < 0)
                    {
                        downVertical();
                    }
                }

                // Moving the base point after every Moved event makes each step measure only the
                // motion since the previous event. As a result, a long drag turns once per event
                // and not by its total length.
                baseX = Input.mousePosition.x;
                baseY = Input.mousePosition.y;
            }
            else if (touch.phase == TouchPhase.Ended)
            {

            }
        }
    }

    private void upVertical()
    {
        // rotAngle keeps growing without wrapping. Quaternion.Euler accepts any angle, so 367
        // looks the same as 7.
        rotAngle += rotSpeed;
        transform.rotation = Quaternion.Euler(0, 0, rotAngle);
    }

    private void downVertical()
    {
        rotAngle -= rotSpeed;
        transform.rotation = Quaternion.Euler(0, 0, rotAngle);
    }

    private void leftHorizontal()
    {
        rotAngle += rotSpeed;
        transform.rotation = Quaternion.Euler(0, 0, rotAngle);
    }

    private void rightHorizontal()
    {
        rotAngle -= rotSpeed;
        transform.rotation = Quaternion.Euler(0, 0, rotAngle);
    }
}
