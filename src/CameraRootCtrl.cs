/*
 * Plays the Shock animation state on the assigned Animator on request.
 */
using UnityEngine;


public class CameraRootCtrl : MonoBehaviour {

	public Animator anim;
	public Camera mainCamera;

	public void Shock(){
		anim.Play ("Shock");
	}
}
