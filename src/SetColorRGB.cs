/*
 * Tints the object's material with the R, G and B set in the inspector.
 */
using UnityEngine;

public class SetColorRGB : MonoBehaviour {

	public float R;
	public float G;
	public float B;

	// Use this for initialization
	void Awake () {
		gameObject.renderer.material.color = new Color(R, G, B);
	}
}
