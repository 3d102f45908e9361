/*
 * Reveals the GUIText's starting text one letter at a time, playing the optional sound with each
 * letter.
 */
using UnityEngine;
using System.Collections;

public class AutoType : MonoBehaviour 
{
	public AudioClip sound;
	public float letterPause = 0.1f;
	private string message;
	
	void Start () 
	{
		// The text is read before it is cleared, because the coroutine rebuilds it from this copy.
		message = guiText.text;
		guiText.text = string.Empty;
 
		StartCoroutine(TypeText());
	}
 
	IEnumerator TypeText ()
	{
		foreach (char letter in message.ToCharArray()) 
		{
			guiText.text += letter;
			if (sound)	audio.PlayOneShot (sound);
			yield return 0;
			yield return new WaitForSeconds (letterPause);
		}
	}
}
