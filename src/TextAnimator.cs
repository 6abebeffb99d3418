/*
 * Replays a TextMeshPro text with DOTween's DOText typing effect, using the set scramble mode and
 * duration, either on each enable or when ManualActivate is called.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;


public class TextAnimator : MonoBehaviour {

	[SerializeField]
	TextMeshPro tmesh;

	[SerializeField]
	ScrambleMode ScrambleMode;

	[SerializeField]
	float timer = 0.5f;

	[SerializeField]
	bool activateOnEnable = true;

	void OnEnable () {

		if (activateOnEnable)
			tmesh.DOText (tmesh.text, timer, true, ScrambleMode, null).SetEase (Ease.InOutSine);
    }

	public void ManualActivate()
	{
		tmesh.DOText (tmesh.text, timer, true, ScrambleMode, null).SetEase (Ease.InOutSine);
	}
}
