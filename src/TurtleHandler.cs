/*
 * A turtle that wanders back and forth across the scene. Idle and Idle2 each build a tween chain:
 * it waits a random 5–12 s, plays a look, walks three linear legs with hiding pauses between them,
 * and ends in Shift. Shift flips the facing and start position and starts the other chain, so the
 * two routes alternate without end. walkChain holds the running chain so Kill can destroy it when
 * the game ends.
 */
using UnityEngine;

public class TurtleHandler : MonoBehaviour
{
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private Transform _transform;
    private GoTween gotw;
    private GoTweenChain walkChain;
    /// <summary>
    /// Facing sign: 1 walks the Idle route starting from x 0, and -1 walks the Idle2 route starting
    /// from positionTO.
    /// </summary>
    [SerializeField]
    private int side = 1;
    [SerializeField]
    private float positionTO = 390;

	void Start()
    {
        Idle();
        // Completing the running tween and destroying the walking chain on game end stops the walk.
        GameController.Instance.GameEndEvent += Kill;
	}

    private void Kill()
    {
        if(gotw != null)
        gotw.complete();
        gotw = null;
        if (walkChain != null)
            walkChain.destroy();
        walkChain = null;
    }

    void Hide()
    {
        anim.SetTrigger("Hide");
        // The Hide animation plays, then Look one second later, within the chain's 4 s pause.
        Go.Wait(this, 1.0f, (obj) => { anim.SetTrigger("Look"); });
        _transform.localPosition = _transform.localPosition;
    }

    void Idle()
    {
        float timeToGo = Random.Range(5.0f, 12.0f);
        anim.SetTrigger("Idle");
        GoTweenChain chain = new GoTweenChain();
        chain.append(Go.Wait(this, timeToGo, (obj) => { anim.SetTrigger("Look"); }));
        // The legs go to x 150 in 16 s, to 400 in 19 s and to 550 in 16 s, all absolute local
        // positions. Each of the first two ends in Hide before a 4 s pause.
        chain.appendDelay(1.8f);
        chain.append(Go.to(_transform, 16.0f, new GoTweenConfig().localPosition(new Vector3(150, 0, 0), false).setEaseType(GoEaseType.Linear)
      .onComplete(_obj => { Hide(); })));
        chain.appendDelay(4.0f);
        chain.append(Go.to(_transform, 19.0f, new GoTweenConfig().localPosition(new Vector3(400, 0, 0), false).setEaseType(GoEaseType.Linear)
            .onComplete(_obj => { Hide(); })));
        chain.appendDelay(4.0f);
        chain.append(Go.to(_transform, 16.0f, new GoTweenConfig().localPosition(new Vector3(550, 0, 0), false).setEaseType(GoEaseType.Linear)
          .onComplete(_obj => { Shift(); })));
        walkChain = chain;
        chain.play();
    }

    void Idle2()
    {
        float timeToGo = Random.Range(5.0f, 12.0f);
        anim.SetTrigger("Idle");
        GoTweenChain chain = new GoTweenChain();
        chain.append(Go.Wait(this, timeToGo, (obj) => { anim.SetTrigger("Look"); }));
        chain.appendDelay(1.8f);
        chain.append(Go.to(_transform, 16.0f, new GoTweenConfig().localPosition(new Vector3(350, 0, 0), false).setEaseType(GoEaseType.Linear)
      .onComplete(_obj => { Hide(); })));
        chain.appendDelay(4.0f);
        chain.append(Go.to(_transform, 19.0f, new GoTweenConfig().localPosition(new Vector3(100, 0, 0), false).setEaseType(GoEaseType.Linear)
            .onComplete(_obj => { Hide(); })));
        chain.appendDelay(4.0f);
        chain.append(Go.to(_transform, 16.0f, new GoTweenConfig().localPosition(new Vector3(-50, 0, 0), false).setEaseType(GoEaseType.Linear)
          .onComplete(_obj => { Shift(); })));
        walkChain = chain;
        chain.play();
    }

    void Shift()
    {
        if (_transform == null)
            return;
        // Each call toggles the side. From the default 1, the first Shift mirrors the turtle to
        // -1, puts it at positionTO (390) and starts Idle2 toward x 350, 100 and -50.
        if (side == -1)
            side = 1;
        else
            side = -1;

        _transform.localScale = new Vector3(side, _transform.localScale.y, _transform.localScale.z);
        if (side == -1)
        {
            _transform.localPosition = new Vector3(positionTO, 0, 0);
            EndMove2();
        }
        else
        {
            _transform.localPosition = new Vector3(0, 0, 0);
            this.EndMove();
        }
    }

    void EndMove()
    {
      Idle();
    }

    void EndMove2()
    {
        Idle2();
    }
}
