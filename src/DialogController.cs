using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// Dialog bar of the world map. ShowDialogBar slides the bar in and, once it is there, plays the
/// nodes of a DialogNodeRes dialog from dialogWawPiece on, one per tap. A node's DialogNodeAction
/// runs when it shows and its DialogEndAction on the tap that ends it; a node with a
/// CoroutineAfterAction hands over to that coroutine, which goes on with ShowDialogBar.
/// </summary>
public class DialogController : MonoBehaviour
{
	/// <summary>
	/// Index of the node shown next or now; read when the bar has slid in, so it can still be moved
	/// right after ShowDialogBar.
	/// </summary>
	public int dialogWawPiece;

	[SerializeField]
	private tk2dTextMesh tmesh_text;

	[SerializeField]
	private Vector3 shownPosition = new Vector3(0f, -400f, 900f);

	[SerializeField]
	private float letterTime = 0.02f;

	private string dialogID;

	public void ShowDialogBar(string dialogID, int piece)
	{
		this.dialogID = dialogID;
		dialogWawPiece = piece;
		tmesh_text.text = string.Empty;

		Go.to(transform, 0.25f, new GoTweenConfig()
			.localPosition(shownPosition)
			.setEaseType(GoEaseType.SineOut)
			.onComplete((AbstractGoTween obj) =>
			{
				StartCoroutine(CoShowPiece());
			}));
	}

	/// <summary>
	/// Types the node's text, then waits for a tap; taps while typing are ignored. After the last
	/// node the bar slides out.
	/// </summary>
	IEnumerator CoShowPiece()
	{
		List<DialogNodeRes> nodes = DialogNodeRes.Dialogs[dialogID];
		DialogNodeRes node = nodes[dialogWawPiece];

		node.DialogNodeAction();

		string text = ScriptLocalization.Get(node.locID);
		yield return StartCoroutine(tmesh_text.CoRenderTextByLetter(text, text.Length * letterTime));

		while (!Input.GetMouseButtonDown(0))
			yield return null;

		node.DialogEndAction();

		if (node.CoroutineAfterAction != null)
		{
			StartCoroutine(node.CoroutineAfterAction);
			yield break;
		}

		dialogWawPiece++;
		if (dialogWawPiece < nodes.Count)
		{
			// Waits a frame so the tap that ended this node does not end the next one.
			yield return null;
			StartCoroutine(CoShowPiece());
		}
		else
		{
			Go.to(transform, 0.25f, new GoTweenConfig()
				.localPosition(new Vector3(0, -1100, 900))
				.setEaseType(GoEaseType.SineOut));
		}
	}
}
