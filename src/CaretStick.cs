/*
 * On the first selection only, finds the child caret named after this object plus " Input Caret"
 * and sets its bottom offset to its anchored Y plus upp.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CaretStick : MonoBehaviour ,ISelectHandler {
	bool alreadyFixed;

	public float upp;
	public float rightt;

	public void OnSelect (BaseEventData eventData){
		if (alreadyFixed) {
			return;
		}
		alreadyFixed = true;
		string caretName = gameObject.name + " Input Caret";
		RectTransform caret = (RectTransform)transform.Find (caretName);
		Vector2 newAP = caret.anchoredPosition;
		newAP.y += upp;
		newAP.x += rightt;
		caret.offsetMin = new Vector2(caret.offsetMin.x,newAP.y);
	}
}
