using UnityEngine;
using System.Collections;
using TMPro;

/// <summary>
/// Types a text into the TextMeshPro on the same object, one character at a time.
/// </summary>
public class TextType : MonoBehaviour
{
	[SerializeField] private float letterTime = 0.02f;

	/// <summary>
	/// Coroutine: clears the text, then adds a character every letterTime seconds and ends when the
	/// whole text shows.
	/// </summary>
	public IEnumerator UpdateText(string text)
	{
		TextMeshPro tmesh = GetComponent<TextMeshPro>();
		tmesh.text = string.Empty;

		for (int i = 0; i < text.Length; i++)
		{
			tmesh.text += text[i];
			yield return new WaitForSeconds(letterTime);
		}
	}
}
