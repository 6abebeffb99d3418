/*
 * Shows a greeting overlay only when the global controller's beta-keys flag is set, and otherwise
 * hides itself at once. It fades the text and background in, then polls each frame for a left
 * click. A click fades both out, and once the text fade ends it hides this object and activates
 * obj_menuTwitch.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class HSController : MonoBehaviour
{
    [SerializeField] private TMPro.TextMeshPro _text;
    [SerializeField] private tk2dBaseSprite _spr_bg;
    [SerializeField] private GameObject obj_menuTwitch;
    [SerializeField] private int amount = 20;

    public void ShowSteamGreatings()
    {
        // check for the keys
        if (!AdvanceSingleton<GlobalController>.Instance.isBetaKeys)
        {
            gameObject.SetActive(false);
            return;
        }

        _text.DOFade(1, 0.2f);
        _spr_bg.DOFade(1, 0.1f);
        // Polling only starts one second after the fade-in begins, so clicks made before then are
        // ignored.
        DOVirtual.DelayedCall(1f, () => StartCoroutine(coUpdate()));
    }

    IEnumerator coUpdate()
    {
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                _text.DOFade(0, 0.2f).OnComplete(() =>
                {
                    // Hiding this object and showing the other menu happen only when the text fade
                    // completes, not when the click lands.
                    gameObject.SetActive(false);
                    obj_menuTwitch.SetActive(true);
                });
                _spr_bg.DOFade(0, 0.1f);
                yield break;
            }
            yield return 0;
        }
    }
}
