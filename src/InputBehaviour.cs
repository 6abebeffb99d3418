/*
 * Serves as the base for clickable objects. Each frame it turns a short left-button press into
 * ClickAction and a held secondary button into LongClickAction, each gated by a raycast hit on
 * this object.
 */
using UnityEngine;

public class InputBehaviour : CoreBehaviour
{

    protected bool toggleClick = false;
    protected System.Action ClickAction = () => {};
    protected System.Action LongClickAction = () => {};
    // DELAY
    protected float nextClick = 0f;
    protected float clickDelay = 0.35f;
    protected float currentClickTime = 0f;
    protected bool longTapActivated = false;

    public bool SelfAllowToTap = true;

    protected virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            currentClickTime = Time.time;
        }

        // A click counts only if released within clickDelay of the press: down at 2.00 s and up at
        // 2.30 s passes, while up at 2.40 s does not.
        if (Input.GetMouseButtonUp(0) && Time.time - currentClickTime <= clickDelay)
        {
            if (CheckMouse())
                ClickAction();
        }

        // LONG TAP
        if (Input.GetMouseButton(1) && longTapActivated == false)
        {
            // Fires at most once per 0.2 s while the secondary button is held, because Go.Wait
            // re-arms the flag.
            longTapActivated = true;
            if (CheckMouse())
                LongClickAction();
            Go.Wait(this, 0.2f, (obj) =>
            {
                longTapActivated = false;
            });
        }
    }

    /// <summary>
    /// True only when ToggleClickHandler hasn't suppressed input, the game isn't paused, and the
    /// first collider under the cursor belongs to this object.
    /// </summary>
    protected bool CheckMouse()
    {
        if (toggleClick)
            return false;
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity) && !GameController.Instance.isGamePaused && !GameController.Instance.isGamePausedOnEvent && hit.collider.gameObject == gameObject)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Suppresses CheckMouse until LateUpdate clears the flag at the end of this frame.
    /// </summary>
    protected void ToggleClickHandler()
    {
        toggleClick = true;
    }

    void LateUpdate()
    {
        toggleClick = false;
    }
}
