using UnityEngine;

public class ChooseRandomColor : MonoBehaviour {

	float R, G, B;

	// Use this for initialization

	void Awake () {

		//set R to random value between 0 and 1
		R = Random.Range (0.0f, 1.0f);
		//set G to random value between 0 and 1
		G = Random.Range (0.0f, 1.0f);
		//set B to random value between 0 and 1
		B = Random.Range (0.0f, 1.0f);

		gameObject.renderer.material.color = new Color (R, G, B);
	}
}
