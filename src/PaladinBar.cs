/*
 * Paladin hero bar that turns a charge value in [0,1] into up to five charge icons and a fill bar.
 * AddCharge and AddChargeFromSkill raise chargeValue. CheckCharge then compares the icon count
 * with floor(5 × value), pops icons in or shrinks them out one at a time, and clamps both values.
 * It also raises OnChargeChangeEvent, redraws the bar and plays the full-charge particles only at
 * five. Clicking the bar opens a tip menu listing the passive skills, with a 0.25 s lockout
 * against repeated clicks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PaladinBar : HeroBar
{
    [SerializeField]
    ParticleSystem ps1,ps2;
    [SerializeField]
    List<tk2dBaseSprite> chargesSpriteList;
    [SerializeField]
    List<string> passiveSkills = new List<string>();
    [SerializeField]
    tk2dSlicedSprite fill_bar;

    Transform heroTransform;

    bool isClicked;

    void Awake()
    {
        // Icons start hidden; CheckCharge enables them as charges are gained.
        for(int u = 0;u<chargesSpriteList.Count;u++)
        {
            chargesSpriteList[u].gameObject.SetActive(false);
        }
    }

    public void AddChargeFromSkill(Skill sk)
    {
        // Adds 0.05 unclamped; CheckCharge clamps afterwards. Unlike AddCharge, this does not play
        // ps1.
        chargeValue += 0.05f;
        CheckCharge();
    }

    public override void AddCharge(float value)
    {
        chargeValue += value;
        chargeValue = Mathf.Clamp(chargeValue, 0.00f, 1.00f);
        
        CheckCharge();
        ps1.Play();
    }

    void CheckCharge()
    {
        int curr_amount = chargeAmount;

        // For example, 0.45 gives floor(2.25) = 2 icons, and 1.0 gives 5.
        int target_amount = Mathf.FloorToInt(5.0f * chargeValue);
        
        int step = target_amount - curr_amount;

        if(step > 0)
        {
            do
            {
                // At five icons the loop stops even if step has not reached zero.
                if(chargeAmount < 5)
                {
                    chargeAmount += 1;
                    
                    // Each new icon starts at zero scale and grows to 1 after a 0.25 s delay.
                    chargesSpriteList[chargeAmount - 1].transform.localScale = new Vector3(0, 0, 0);
                    chargesSpriteList[chargeAmount - 1].gameObject.SetActive(true);

                    Transform sp = chargesSpriteList[chargeAmount - 1].transform;

                    Go.to( sp, 0.5f, new GoTweenConfig()
                        .scale(1)
                        .setEaseType(GoEaseType.BackOut)
                        .setDelay(0.25f), true);
                }
                else
                {
                    break;
                }
                step -= 1;
            }
            while (step != 0);

        }
        else if(step<0)
        {
            // This removes exactly -step icons; target is at least 0, so it never removes more
            // than chargeAmount. For example, 4 down to 2 shrinks two icons.
            if(chargeAmount >0)
            {
                do
                {
                    Transform sp = chargesSpriteList[chargeAmount - 1].transform;

                    Go.to( sp, 0.2f, new GoTweenConfig()
                        .scale(0)
                        .setEaseType(GoEaseType.BackIn)
                        .onComplete((AbstractGoTween obj) =>
                    {
                        // Icons are hidden once shrunk, so a later gain pops them in again from
                        // zero scale.
                        sp.gameObject.SetActive(false);
                    }));


                    chargeAmount -= 1;

                    step += 1;

                }
                while (step!= 0);
               
            }
        }

        chargeAmount = Mathf.Clamp(chargeAmount, 0, 5);
        chargeValue = Mathf.Clamp(chargeValue, 0f, 1f);

        OnChargeChangeEvent(chargeAmount);

        RenderBar(chargeValue);

        // Full-charge particles start 0.3 s after reaching five and stop at any lower count.
        if (chargeAmount == 5)
        {
            Go.Wait(this, 0.3f, (AbstractGoTween obj) =>
            {
                ps2.Play();
            });
        }
        else
        {
            ps2.Stop();
        }
    }

    public override  void RenderBar(float mod)
    {
        // The 159 width adds to a base width of 30: mod 0.5 gives 79.5, so the final width is
        // 109.5.
        var totalWidth = 159f;

        float target = totalWidth * mod;

        target = Mathf.Clamp(target, 0, 159f);

        Go.to(fill_bar, 0.25f, new GoTweenConfig()
            .vector2Prop("dimensions", new Vector2(30 + target, 15))
            .setEaseType(GoEaseType.SineIn));
    }
    
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Clicks are ignored while the game is paused or paused on an event.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity) && !GameController.Instance.isGamePaused && !GameController.Instance.isGamePausedOnEvent)
            {
                if(hit.collider.gameObject == gameObject)
                {

                    // Repeated clicks within 0.25 s open no extra tip menus.
                    if(isClicked)
                        return;
                    Hashtable ht = new Hashtable();
                    ht.Add("skillsID", passiveSkills);
                    AdvanceSingleton<GlobalController>.Instance.AddMenu("tipCharge", ht, true, "Menus");

                    isClicked = true;
                    Go.Wait(this, 0.25f, (AbstractGoTween obj) =>
                        {
                            isClicked = false;
                        });
                }
            }
        }
    }
}
