using UnityEngine;
using System.Collections;

public class ShakeCamera : MonoBehaviour {

	float duration = 0.3f;
	float magnitude = 0.1f;
	
	public void PlayShake()
	{
		// Restarting mid-shake stops the running shake; the new one still ends at the origin.
		StopAllCoroutines();
		StartCoroutine("Shake");
	}
	
	IEnumerator Shake() {
		
		float elapsed = 0.0f;
		
		// The shake is around the origin, so it ends there too, not where a stopped shake left it.
		Vector3 originalCamPos = new Vector3(0f, 0f, Camera.main.transform.position.z);
		
		while (elapsed < duration) {
			
			elapsed += Time.deltaTime;          
			
			float percentComplete = elapsed / duration;         
			// Full strength for the first 75% of the time, then fades linearly to zero at the end.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			float y = Random.value * 4 - 1;
			// x spans [-1,0) and y [-1,3), so the shake leans left and up around the origin.
			float x = Random.value * 1 - 1;
			
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			Camera.main.transform.position = new Vector3(x, y, originalCamPos.z);
			
			yield return null;
		}
		
		Camera.main.transform.position = originalCamPos;
	}
}
