/*
 * Critter that idles, plays a "Look" trigger after a random 8–25s, then slides sideways one second
 * later and repeats. Each slide flips its facing and start point as it begins. When it ends,
 * EndMove sets "Idle" and schedules the next cycle. GameController's end event completes the
 * current slide.
 */
using System;
using UnityEngine;

public class SquarellHandler : MonoBehaviour
{
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private Transform _transform;
    [SerializeField]
    private int side = 1;
    [SerializeField]
    private float positionTO = 390.0f;
    [SerializeField]
    private float pos = 500.0f;
    [SerializeField]
    private float timeLength = 4.0f;
    private GoTween gotw;
    private void Start()
    {
        this.Idle();
        GameController.Instance.GameEndEvent += this.Kill;
    }

    private void Kill()
    {
        gotw.complete();
        gotw = null;
    }

    private void Idle()
    {
        float delayTime = UnityEngine.Random.Range(8f, 25f);
		Go.Wait (this,
         delayTime, delegate(AbstractGoTween obj) {
			anim.SetTrigger("Look");
		});
        // The offset uses side before Shift flips it, so the travel direction is fixed when Idle
        // runs. With side 1 it moves -500 on x.
        gotw = Go.to(this._transform, timeLength, new GoTweenConfig().localPosition(new Vector3(-pos * side, 0, 0), true).setEaseType(GoEaseType.CircOut)
            .onComplete(new Action<AbstractGoTween>((_obj) => { EndMove(); }))
            .onInit(new Action<AbstractGoTween>((_obj) => { Shift(); }))
            .setDelay(delayTime + 1.0f));
    }

    /// <summary>
    /// Toggles side between 1 and -1, mirrors the sprite with it, and starts it at positionTO when
    /// facing -1 or at the origin when facing 1.
    /// </summary>
    private void Shift()
    {
        if (_transform == null)
            return;
        if (this.side == -1)
        {
            this.side = 1;
        }
        else
        {
            this.side = -1;
        }
        this._transform.localScale = new Vector3(this.side, this._transform.localScale.y, this._transform.localScale.z);
        if (this.side == -1)
        {
            this._transform.localPosition = new Vector3(this.positionTO, 0.0f, 0.0f);
        }
        else
        {
            this._transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }
    }

    private void EndMove()
    {
        this.anim.SetTrigger("Idle");
        // Calling Idle again keeps the loop running until Kill.
        this.Idle();
    }

}
