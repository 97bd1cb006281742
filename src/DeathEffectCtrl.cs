/*
 * Spreads the child sprites evenly in a circle and pushes each outward along its own up axis. Each
 * enable resets them to the centre.
 */
using UnityEngine;

public class DeathEffectCtrl : MonoBehaviour {
	private SpriteRenderer[] image;
	private const float speed = 10F;
	// Use this for initialization
	private void Awake() {
		image = transform.GetComponentsInChildren<SpriteRenderer>();
		// Integer division: 8 children give 45 degrees each, and 7 give 51 rather than 51.4.
		var angle = (360/image.Length);
		var z = 0F;
		for (int k = 0; k < image.Length; k++) {
			image[k].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, z));
			z += angle;
		}
	}
	private void Update () {
		for (int i = 0; i < image.Length; i++)  {
			image[i].transform.position += image[i].transform.up * Time.deltaTime * speed;
        }
    }

    private void OnEnable() {
    	for (int i = 0; i < image.Length; i++) {
			// This resets the burst so a reused object starts again from the centre.
			image[i].transform.localPosition = new Vector3(0, 0, 0);
        }
    }
}
