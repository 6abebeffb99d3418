/*
 * Runs a popup that opens, types out text, pauses and then closes and destroys itself. Each step
 * is chained inside the callback of the step before it.
 */
using UnityEngine;
using System;

public class ItemRecievedInfo : MonoBehaviour
{
    [SerializeField]
    tk2dTextMesh tmesh_text;

    [SerializeField]
    Transform selfTransform;



    public void ShowText(string text, float time, Action endAction = null)
    {
        // The true argument makes the scale change relative, so opening adds 1 to y and CloseText
        // later subtracts 1.
        Go.to(selfTransform, .2f, new GoTweenConfig()
            .scale(new Vector3(0, 1, 0), true)
            .setEaseType(GoEaseType.BackOut)
            );

        // The 0.2 s wait matches the opening tween, so the text starts after the popup has opened.
        Go.Wait(this, .2f, (obj) =>
            {
                StartCoroutine(tmesh_text.CoRenderTextByLetter(text, time, () =>
                {
                    Go.Wait(this, .3f, (ex) =>
                    {
                        CloseText(endAction);
                    });
                }));
            });
    }

    void CloseText(Action endAction = null)
    {
        Go.to(selfTransform, .2f, new GoTweenConfig()
            .scale(new Vector3(0, -1, 0), true)
            .setEaseType(GoEaseType.BackIn)
            );

        Go.Wait(this, .2f, (obj) =>
        {
            // endAction runs before the popup's GameObject is destroyed.
            if (endAction != null)
                endAction();

            Destroy(gameObject);
        });
    }
}
