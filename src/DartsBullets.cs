/*
 * When enabled, places copies of its first child evenly on a circle around itself. It then spins
 * the whole group about z every frame, unless the PlayerPrefs flag IS_PLAYER_DESTROY equals 1.
 */
using UnityEngine;

public class DartsBullets : MonoBehaviour {

    public int bulletsNum;
    public float planetRotationSpeed;
    public float bulletsRadius3;

    private GameObject plane2Bullet3;

    void Awake()
    {
        plane2Bullet3 = transform.GetChild(0).gameObject;
    }

    void OnEnable()
    {
        initBullets();
    }

	// Update is called once per frame
	void Update () 
    {
        planetRotation();
	}

    private void planetRotation()
    {
        if (PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1)
        {
            return;
        }

        transform.Rotate(Vector3.back * planetRotationSpeed * Time.deltaTime, Space.Self);
    }

    private void initBullets()
    {
        // Skips spawning once the child count reaches bulletsNum, so enabling the object again
        // does not add another ring. The template child counts toward this total.
        if (transform.childCount >= bulletsNum)
        {
            return;
        }

        // Angle step in radians. With bulletsNum 4 it is π/2, which puts copies at 0, 90, 180 and
        // 270 degrees.
        float angle = 2 * Mathf.PI / bulletsNum;

        for (int i = 0; i < bulletsNum; i++)
        {
            GameObject plane2B3 = Instantiate(plane2Bullet3);
            plane2B3.transform.SetParent(transform);
            plane2B3.transform.localScale = new Vector3(1f, 1f, 1f);
            plane2B3.transform.position = new Vector3(transform.position.x + bulletsRadius3 * Mathf.Cos(angle * i), transform.position.y + bulletsRadius3 * Mathf.Sin(angle * i), 0f);
            plane2B3.SetActive(true);
        }
    }
}
