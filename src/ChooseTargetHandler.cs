/*
 * Runs a one-shot creature targeting mode. SetTarget dims the screen with two backgrounds, blinks
 * a prompt, signals every SkillReciever to open, then waits for a click. A left click on a
 * collider in the creature layer passes that ObjectCore to the callback; a click elsewhere or a
 * right click cancels without calling it. Each outcome ends in ResetTarget, which signals the
 * receivers to close and fades the overlay out.
 */
using UnityEngine;
using System.Collections;

public class ChooseTargetHandler : MonoBehaviour
{
    [SerializeField] private tk2dBaseSprite spr_bg;
    [SerializeField] private tk2dBaseSprite spr_bg2;

    [SerializeField] private tk2dTextMesh tMesh_chooseText;

    /// <summary>
    /// Points to the enabled handler and is cleared on disable, so callers see null while it is
    /// inactive.
    /// </summary>
    public static ChooseTargetHandler Instance;
    private static System.Action<GoTween> clh;

    #region Unity methods
    private void OnEnable()
    {
        Instance = this;
    }
    private void OnDisable()
    {
        Instance = null;
    }
    #endregion

    #region Public methods
    public void SetTarget(System.Action<ObjectCore> act, int val)
    {
        StartCoroutine(coSetTarget(act, val));
    }

    public void ResetTarget()
    {
        for (int i = 0; i < SkillReciever.SkillRecievers.Count; i++)
            SkillReciever.SkillRecievers[i].selfSignalCloseAction();

        // Finishes the prompt's running tweens, including the endless blink, before the 1 s
        // fade-out that then deactivates it.
        Go.tweensWithTarget(tMesh_chooseText, false).ForEach(_tw => _tw.complete());
        Go.to(tMesh_chooseText, 1f, new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 0f), false).setEaseType(GoEaseType.SineInOut).onComplete((obj) =>
        {
            tMesh_chooseText.gameObject.SetActive(false);
        }));

        Go.to(spr_bg, 0.2f, new GoTweenConfig().tk2dColorProp(new Color(0f, 0f, 0f, 0f), false).setEaseType(GoEaseType.SineOut).onComplete((obj) =>
        {
            spr_bg.gameObject.SetActive(false);
        }));
        Go.to(spr_bg2, 0.2f, new GoTweenConfig().tk2dColorProp(new Color(0f, 0f, 0f, 0f), false).setEaseType(GoEaseType.SineOut).onComplete((obj) =>
        {
            spr_bg2.gameObject.SetActive(false);
        }));
    }
    #endregion

    #region Private methods
    private IEnumerator coSetTarget(System.Action<ObjectCore> act, int val)
    {
        spr_bg.gameObject.SetActive(true);
        spr_bg2.gameObject.SetActive(true);
        tMesh_chooseText.gameObject.SetActive(true);
        tMesh_chooseText.color = new Color(1f, 1f, 1f, 0f);
        spr_bg.color = new Color(0f, 0f, 0f, 0f);
        spr_bg2.color = new Color(0f, 0f, 0f, 0f);

        Go.tweensWithTarget(tMesh_chooseText, false).ForEach(_tw => _tw.complete());
        // A relative tween that raises alpha from 0 by 1 and ping-pongs forever until ResetTarget
        // completes it.
        Go.to(tMesh_chooseText, 1f, new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 1f), true).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong));

        Go.to(spr_bg, 0.2f, new GoTweenConfig().tk2dColorProp(new Color(0f, 0f, 0f, 0.5f), false).setEaseType(GoEaseType.SineOut));
        Go.to(spr_bg2, 0.2f, new GoTweenConfig().tk2dColorProp(new Color(0f, 0f, 0f, 0.5f), false).setEaseType(GoEaseType.SineOut));

        for (int i = 0; i < SkillReciever.SkillRecievers.Count; i++)
            SkillReciever.SkillRecievers[i].selfSignalOpenAction();

        // Skips a frame so that a press in the frame where SetTarget was called is not read as the
        // choice.
        yield return 0;
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                // Only colliders on the creature layer count. act receives that object's
                // ObjectCore component, which is null if the object has none.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, LayerMask.GetMask("creature")))
                {
                    CreatureSelected(act, val, hit.collider.gameObject.GetComponent<ObjectCore>());
                    ResetTarget();
                    break;
                }
                else
                {
                    ResetTarget();
                    break;
                }
            }
            else if (Input.GetMouseButtonDown(1))
            {
                ResetTarget();
                break;
            }

            yield return 0;
        }
    }

    private void CreatureSelected(System.Action<ObjectCore> act, int val, ObjectCore c)
    {
        act(c);
    }

    #endregion
}
