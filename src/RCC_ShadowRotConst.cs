/*
 * Keeps this object tilted 90 degrees on X every frame, following only the root's yaw.
 */
using UnityEngine;


[AddComponentMenu ("BoneCracker Games/Realistic Car Controller/Misc/Shadow Rotation Const")]
public class RCC_ShadowRotConst : MonoBehaviour {

	public Transform root;

	void Start () {
	
	}

	void Update () {
		// The root's pitch and roll are dropped.
		transform.rotation = Quaternion.Euler (90, root.eulerAngles.y, 0);
	}
}
