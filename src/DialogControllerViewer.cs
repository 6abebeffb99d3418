/*
 * Runs a scripted conversation. A text bar slides in, and each DialogNode in turn brings its
 * speaker to the left or right side, types its localized line and waits for a left click. After
 * the last node the bar slides out and the end callbacks fire. StartDialog begins the chain and
 * RemoveDialog closes it. ItirateDialog handles one node per coroutine run and starts a fresh run
 * for the next, sharing index and currentHero across runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class DialogControllerViewer : MonoBehaviour
{
	[SerializeField] private GameObject obj_arrow;
	[SerializeField] private TMPro.TextMeshPro tmesh;
	[SerializeField] private List<DialogNode> dialogList = new List<DialogNode>();
	/// <summary>
	/// Messenger event broadcast when the dialog closes; skipped when empty or when no listener is
	/// registered for it.
	/// </summary>
	[SerializeField] private string EndDialogAction = string.Empty;

	[SerializeField] private Transform currentHero;
	[SerializeField] private List<Transform> heroes;
	[SerializeField] private Transform tr_left;
	[SerializeField] private Transform tr_right;
	[SerializeField] private Transform obj_textBar;

	/// <summary>
	/// Relative Y offsets for the text bar: StartDialog moves it by moveTo and RemoveDialog by
	/// moveOut, so with these defaults the bar ends 450 units below where it began (+450, then
	/// -900).
	/// </summary>
	[SerializeField] private float moveTo = 450f;
	[SerializeField] private float moveOut = -900f;

	/// <summary>
	/// Position in dialogList of the node being shown; it advances on each click and nothing here
	/// resets it, so a later StartDialog continues from this value.
	/// </summary>
	[SerializeField] private int index = 0;

	[SerializeField] private tk2dBaseSprite spr_back = null;
	[SerializeField] private BoxCollider b_collider = null;

	public Action EndActionEvent;

	public System.Action QuitAct;

	private void Start()
	{
		// Falls back to the bg_black child of the text bar, then makes the backdrop fully
		// transparent so StartDialog can fade it in.
		if (spr_back == null && obj_textBar.Find("bg_black") != null)
		{
			spr_back = obj_textBar.Find("bg_black").GetComponent<tk2dBaseSprite>();
		}

		if (spr_back != null)
			spr_back.color = new Color(0f, 0f, 0f, 0f);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Maps a hero class to a fixed slot in heroes (0 to 3), and any other class falls back to slot
	/// 0, so a Bard needs at least four entries.
	/// </summary>
	private Transform ReturnHero(HEROCLASS _class)
	{
		switch (_class)
		{
			case HEROCLASS.Paladin:
				return heroes[0];
			case HEROCLASS.Vampire:
				return heroes[1];
			case HEROCLASS.Witch:
				return heroes[2];
			case HEROCLASS.Bard:
				return heroes[3];
		}

		return heroes[0];
	}

	/// <summary>
	/// Handles one dialog step per run; the step ends by starting a new run for the next index, so
	/// the chain goes on without a loop here.
	/// </summary>
	private IEnumerator ItirateDialog()
	{
		// Past the last node, for example index 3 with 3 nodes, the dialog closes instead.
		if (dialogList.Count - 1 < index)
		{
			RemoveDialog();
		}
		else
		{
			if (dialogList[index].tr_speaker == null)
			{
				// A different speaker is on screen: shrink it over 0.2 s, deactivate it when the
				// shrink ends, and play a second swing at 0.3 s for the newcomer. Random.Range
				// with int bounds returns 0 to 2, picking one of the three sounds.
				if (currentHero != null && currentHero != ReturnHero(dialogList[index].heroClass))
				{
					string[] sounds2 = new string[] { "swing", "swing2", "swing3" };
					SoundManager.PlaySFX(sounds2[UnityEngine.Random.Range(0, 3)]);

					var obj2 = currentHero.gameObject;
					currentHero.DOScale(0f, 0.2f).SetEase(Ease.InBack);
					DOVirtual.DelayedCall(0.2f, () => obj2.SetActive(false));

					currentHero = ReturnHero(dialogList[index].heroClass);
					DOVirtual.DelayedCall(0.3f, () =>
					{
						string[] sounds3 = new string[] { "swing", "swing2", "swing3" };
						SoundManager.PlaySFX(sounds3[UnityEngine.Random.Range(0, 3)]);
					});
				}
				else if (currentHero != ReturnHero(dialogList[index].heroClass))
				{
					// currentHero is null here, so the new speaker is taken with a single swing
					// and no shrink.
					currentHero = ReturnHero(dialogList[index].heroClass);
					string[] sounds4 = new string[] { "swing", "swing2", "swing3" };
					SoundManager.PlaySFX(sounds4[UnityEngine.Random.Range(0, 3)]);
				}
			}
			else
			{
				if (currentHero != null && currentHero != dialogList[index].tr_speaker)
				{
					string[] sounds = new string[] { "swing", "swing2", "swing3" };
					SoundManager.PlaySFX(sounds[UnityEngine.Random.Range(0, 3)]);

					var obj = currentHero.gameObject;
					currentHero.DOScale(0f, 0.2f).SetEase(Ease.InBack);
					DOVirtual.DelayedCall(0.2f, () => obj.SetActive(false));

					currentHero = dialogList[index].tr_speaker;
					DOVirtual.DelayedCall(0.3f, () =>
					{
						string[] sounds5 = new string[] { "swing", "swing2", "swing3" };
						SoundManager.PlaySFX(sounds5[UnityEngine.Random.Range(0, 3)]);
					});
				}
				else if (currentHero != dialogList[index].tr_speaker)
				{
					currentHero = dialogList[index].tr_speaker;
					string[] sounds = new string[] { "swing", "swing2", "swing3" };
					SoundManager.PlaySFX(sounds[UnityEngine.Random.Range(0, 3)]);
				}
			}

			yield return new WaitForSeconds(0.1f);

			float multiX = 0f;
			// otherSide puts the speaker at the left anchor and mirrors it with a negative X
			// scale; multiX carries that sign into the pop-in, so -1 gives a final X scale of
			// -1.3.
			if (dialogList[index].otherSide)
			{
				currentHero.position = new Vector3(tr_left.position.x, currentHero.position.y, currentHero.position.z);
				currentHero.transform.localScale = new Vector3(-1.2f, 1.2f, 1.2f);
				multiX = -1f;
			}
			else
			{
				currentHero.position = new Vector3(tr_right.position.x, currentHero.position.y, currentHero.position.z);
				currentHero.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				multiX = 1f;
			}

			if (currentHero != null)
			{
				currentHero.gameObject.SetActive(true);
				currentHero.DOScaleX(1.3f * multiX, 0.2f).SetEase(Ease.OutBack);
				currentHero.DOScaleY(1.3f, 0.2f).SetEase(Ease.OutBack);
			}

			yield return StartCoroutine(tmesh.GetComponent<TextType>().UpdateText(dialogList[index].ReturnText()));

			// Polls once per frame for a left click, which fires the node's ActionID, advances
			// index and starts the next run; break then ends this run.
			while (true)
			{
				if (Input.GetMouseButtonDown(0))
				{
					if (dialogList[index].ActionID != string.Empty)
						Messenger.Broadcast(dialogList[index].ActionID);

					index++;
					SoundManager.PlaySFX("ccs1");
					StartCoroutine(ItirateDialog());
					break;
				}
				else
				{
					yield return 0;
				}
			}

		}
	}

	/// <summary>
	/// Starts iterating and shows the arrow only after the 0.5 s slide-in, so no node appears
	/// during the slide. The collider and the fade to 70% opacity start at once.
	/// </summary>
	public void StartDialog()
	{
		string[] sounds = new string[] { "swing", "swing2", "swing3" };
		SoundManager.PlaySFX(sounds[UnityEngine.Random.Range(0, 3)]);

		obj_textBar.transform.DOMoveY(moveTo, 0.5f).SetEase(Ease.OutBack).SetRelative(true).OnComplete(() => {
			StartCoroutine(ItirateDialog());
			obj_arrow.SetActive(true);
		});

		if (b_collider != null)
			b_collider.enabled = true;

		if (spr_back != null)
			spr_back.DOFade(0.7f, 0.4f);
	}

	/// <summary>
	/// Closes the dialog: fades the backdrop, slides the bar by moveOut, disables the collider,
	/// broadcasts EndDialogAction, hides and forgets the speaker, clears the text, and invokes
	/// EndActionEvent last.
	/// </summary>
	public void RemoveDialog()
	{
		string[] sounds1 = new string[] { "swing", "swing2", "swing3" };

		if (spr_back != null)
			spr_back.DOFade(0f, 0.4f);

		SoundManager.PlaySFX(sounds1[UnityEngine.Random.Range(0, 3)]);
		obj_textBar.transform.DOMoveY(moveOut, 0.5f).SetEase(Ease.InBack).SetRelative(true);

		if (b_collider != null)
			b_collider.enabled = false;

		if (EndDialogAction != string.Empty)
		{
			if (Messenger.eventTable.ContainsKey(EndDialogAction))
			{
				Messenger.Broadcast(EndDialogAction);
			}
		}

		if (currentHero != null)
		{
			currentHero.gameObject.SetActive(false);
			currentHero = null;
		}

		tmesh.text = string.Empty;

		if (EndActionEvent != null)
		{
			EndActionEvent.Invoke();
		}
	}


}

[Serializable]
public class DialogNode
{
	public HEROCLASS heroClass;
	public Transform tr_speaker;
	public bool otherSide;
	public string txtID;
	public string locID;
	public string ActionID;

	/// <summary>
	/// Looks up the key formed as locID/txtID, so locID "intro" with txtID "line1" gives
	/// "intro/line1".
	/// </summary>
	public string ReturnText()
	{
		return ScriptLocalization.Get(locID + "/" + txtID);
	}
}
