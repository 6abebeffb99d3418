/*
 * Draws quest screens. PerformRender fades a full-screen fader in and the subject text out over
 * 0.3 s. Just after that it swaps in the plot text, fades both back and rebuilds the answer
 * buttons from QuestParent. PerformPlotRender does the same text swap without rebuilding buttons
 * or fading the text. Buttons are tracked in dialog_buttons so they can be cleared or hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestRenderer : ComponentBasedBehaviour
{
    [SerializeField]
    GameObject prefab_btn;
    [SerializeField]
    Transform parentQuest;
    [SerializeField]
    tk2dTextMesh tMesh_questSubject;
    [SerializeField]
    tk2dBaseSprite bg_fader;
    public List<Button_listener> dialog_buttons = new List<Button_listener>();
    public void FadeOUT()
    {
        // Makes the fader visible and fully opaque at once, with no tween.
        bg_fader.gameObject.SetActive(true);
        bg_fader.color = new Color(1, 1, 1, 1f);
    }
    public void ClearDialogButtons()
    {
        // Each GameObject is destroyed and then the list is emptied. Destroy takes effect at the
        // end of the frame.
        for (int i = 0; i < dialog_buttons.Count; i++)
            Destroy(dialog_buttons[i].gameObject);

        dialog_buttons.Clear();

    }
    void CreateButtons(List<QuestNode> dialogNodes)
    {
        for (int n = 0; n < dialogNodes.Count; n++)
        {
            GameObject newBTN = Instantiate(prefab_btn, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            newBTN.transform.parent = parentQuest;
            // Buttons stack downward 85 units apart from y = -510, so the third button (n = 2)
            // sits at -680.
            newBTN.transform.localPosition = new Vector3(-10, -510 + n * -85, 0);
            Button_listener _btnlistener = newBTN.GetComponent<Button_listener>();
            // Clicking a button runs its node's OnClicked handler, and the button's label is the
            // node's rendered text.
            _btnlistener.ActionClick += dialogNodes[n].OnClicked;
            dialog_buttons.Add(_btnlistener);

            _btnlistener.btn_renderer.SetLeib(dialogNodes[n].ReturnRenderedValue());
        }
    }
    /// <summary>
    /// index counts every entry in dialog_buttons, hidden ones included. The visible rest are
    /// repacked at x 0, 90 units apart; for example, the second visible button moves to -600.
    /// </summary>
    public void RemoveButton(int index)
    {
        dialog_buttons[index].gameObject.SetActive(false);
        List<Button_listener> findList = dialog_buttons.FindAll(_btn => _btn.gameObject.activeSelf == true);
        for (int n = 0; n < findList.Count; n++)
            findList[n].transform.localPosition = new Vector3(0, -510 + n * -90, 0);

    }

    void RenderDialogs(int questNodeNumber, int questNodeBranch)
    {
        List<QuestNode> _nodes = Handler.GetCachedComponent<QuestParent>().ReturnDialogNodes(questNodeNumber, questNodeBranch);
        ClearDialogButtons();
        CreateButtons(_nodes);
    }

    public void PerformRender(int questNodeNumber, int questNodeBranch, QuestNode plotNode)
    {
        Go.to(bg_fader, .3f, new GoTweenConfig()
               .tk2dAlpha(bg_fader.color, 1, false)
               .setEaseType(GoEaseType.SineIn)
               .onBegin(obj =>
               {
                   bg_fader.gameObject.SetActive(true);
               }));
        Go.to(tMesh_questSubject, .3f, new GoTweenConfig()
               .tk2dAlpha(tMesh_questSubject.color, 0, false)
               .setEaseType(GoEaseType.SineIn));

        // The 0.31 s delay lets the 0.3 s fade finish first. Both the text swap and the button
        // rebuild are queued for that moment.
        Go.Wait(this, .31f, obj =>
        {
            PerformRenderEnd(plotNode);
        });
        Go.Wait(this, .31f, obj =>
        {
            RenderDialogs(questNodeNumber, questNodeBranch);
        });
    }
    void PerformRenderEnd( QuestNode plotNode)
    {
        Go.to(bg_fader, .3f, new GoTweenConfig()
               .tk2dAlpha(bg_fader.color, 0, false)
               .setEaseType(GoEaseType.SineOut)
               .onComplete(obj =>
               {
                   bg_fader.gameObject.SetActive(false);
               }));
        Go.to(tMesh_questSubject, .3f, new GoTweenConfig()
               .tk2dAlpha(tMesh_questSubject.color, 1, false)
               .setEaseType(GoEaseType.SineOut));

        tMesh_questSubject.text = plotNode.ReturnRenderedValue();
        // maxChars is set to the text length so the mesh can hold the whole string.
        tMesh_questSubject.maxChars = tMesh_questSubject.text.Length;
    }
    public void PerformPlotRender( QuestNode plotNode)
    {
        Go.to(bg_fader, .3f, new GoTweenConfig()
               .tk2dAlpha(bg_fader.color, 1, false)
               .setEaseType(GoEaseType.SineIn)
               .onBegin(obj =>
               {
                   bg_fader.gameObject.SetActive(true);
               }));

        Go.Wait(this, .31f, obj =>
        {
            PerformPlotRenderEnd(plotNode);
        });
    }
    /// <summary>
    /// Fades the fader out and hides it only when that tween completes.
    /// </summary>
    void PerformPlotRenderEnd( QuestNode plotNode)
    {
        Go.to(bg_fader, .3f, new GoTweenConfig()
               .tk2dAlpha(bg_fader.color, 0, false)
               .setEaseType(GoEaseType.SineOut)
               .onComplete(obj =>
               {
                   bg_fader.gameObject.SetActive(false);
               }));

        tMesh_questSubject.text = plotNode.ReturnRenderedValue();
        tMesh_questSubject.maxChars = tMesh_questSubject.text.Length;
    }
}
