/*
 * Eases this transform toward a target mount each frame; setMount changes the target.
 */
using UnityEngine;

public class MenuCamControl : MonoBehaviour {

	public Transform currentMount;
	public float speedFactor = 0.1F;
		
		void Update () {
			
			// A fixed fraction is applied each frame, so 0.1 closes 10% of the remaining gap per
			// frame and the speed depends on frame rate.
			transform.position = Vector3.Lerp (transform.position, currentMount.position, speedFactor);
			transform.rotation = Quaternion.Slerp (transform.rotation, currentMount.rotation, speedFactor);
		}
		
		public void setMount (Transform newMount) {
			currentMount = newMount;
		}

	}
