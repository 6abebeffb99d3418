/*
 * Static helpers that switch an object on and start a self-removing Go tween on its alpha or its
 * uniform local scale. Each can first kill that object's existing tweens and can call an action
 * when the tween completes.
 */
using UnityEngine;

public static class TweenHandler {

    public static GoTweenConfig configAlpha;

    public static void ChangeAlpha(UnityEngine.Object obj, float toValue, float duratation, float delay, bool deactivateOtherTweens, GoEaseType easeType, System.Action<AbstractGoTween> completeAction = null)
    {
        tk2dBaseSprite spr = null;
        // The exact runtime type must be tk2dSlicedSprite; any other object, including other
        // sprite types, is left unchanged.
        if (obj.GetType() == typeof(tk2dSlicedSprite))
        {
            tk2dSlicedSprite s = (tk2dSlicedSprite)obj;
            spr = s.GetComponent<tk2dBaseSprite>();
        }
        if (spr != null)
        {
            spr.gameObject.SetActive(true);
            if (deactivateOtherTweens)
                Go.killAllTweensWithTarget(obj);
            // RGB is read at call time, so only alpha changes; setIsTo tweens from the current
            // color to this one.
            GoTweenConfig config = new GoTweenConfig()
            .onComplete(completeAction)
            .setDelay(delay)
            .colorProp("color", new Color(spr.color.r, spr.color.g, spr.color.b, toValue), false)
            .setEaseType(easeType)
            .setIsTo();
            GoTween goTw = new GoTween(spr, duratation, config);
            goTw.autoRemoveOnComplete = true;
            Go.addTween(goTw);
        }
    }

    public static void ChangeScale(UnityEngine.Object obj, float toValue, float duratation, float delay, bool deactivateOtherTweens, GoEaseType easeType, System.Action<AbstractGoTween> completeAction = null)
    {
        // obj must be a Transform, or the cast throws.
        Transform t = (Transform)obj;
        t.gameObject.SetActive(true);
        if (deactivateOtherTweens)
            Go.killAllTweensWithTarget(obj);
        GoTweenConfig config = new GoTweenConfig()
        .onComplete(completeAction).setDelay(delay).vector3Prop("localScale", new Vector3(toValue, toValue, toValue), false).setEaseType(GoEaseType.SineOut).setIsTo();
        GoTween goTw = new GoTween(t, duratation, config);
        goTw.autoRemoveOnComplete = true;
        Go.addTween(goTw);
    }
}
