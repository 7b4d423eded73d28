using UnityEngine;

/// <summary>
/// Spins continuously clockwise about the z axis at planetRotationSpeed degrees per second.
/// </summary>
public class B2 : MonoBehaviour {

    public float planetRotationSpeed;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.back * planetRotationSpeed * Time.deltaTime, Space.Self);
    }
}
