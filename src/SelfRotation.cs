/*
 * Resets rotation when enabled, then spins the object about z each physics step: 800 degrees per
 * second if tagged Attack1, 400 if SkillAttack2; other tags stay still.
 */
using UnityEngine;

public class SelfRotation : MonoBehaviour {

    void OnEnable()
    {
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    void FixedUpdate () {
        if (gameObject.tag == "Attack1")
        {
            transform.Rotate(Vector3.back * 800 * Time.deltaTime, Space.Self);  
        }
        else if (gameObject.tag == "SkillAttack2") {
            transform.Rotate(Vector3.back * 400 * Time.deltaTime, Space.Self);
        }
	}
	
}
