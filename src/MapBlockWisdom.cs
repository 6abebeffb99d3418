/*
 * Makes a map tile host a wizard who, when clicked, opens the new-skill tip menu for skillLevel
 * and passes this block along as questBlockID. All click handling goes through the ClickAction
 * delegate. Awake, InitializeBlock and initializeAfterLoad set it to either Click or a no-op,
 * based on the block data's isLearnedSpell and isActivated flags. finish_block marks the spell
 * learned and hides the wizard, while UnfinishQuest re-arms the click.
 */
using System;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

using UnityEngine;

public class MapBlockWisdom : MapBlock
{
    /// <summary>
    /// Set to a delegate in Awake; swapping it between Click and an empty delegate is how the tile
    /// turns clicking on and off.
    /// </summary>
    Action ClickAction;
    [SerializeField]
    public int skillLevel = 1;
    [SerializeField]
    GameObject objWiz;
    [SerializeField]
    List<SpriteRenderer> sprList = new List<SpriteRenderer>();
    [SerializeField]
    tk2dBaseSprite spr_shadow;
    Transform Obj;

    /// <summary>
    /// Greeting clips; RenderWizard picks one with Random.Range(0, 3), whose integer upper bound is
    /// exclusive, giving indices 0 to 2.
    /// </summary>
    string[] sounds = {"Wizard/wizard_greeting_01", "Wizard/wizard_greeting_02", "Wizard/wizard_greeting_03"};

    protected override void Awake()
    {
        base.Awake();
        if (this._mapBlockData.isLearnedSpell)
        {
            this.ClickAction = delegate ()
            {
            };
            this.objWiz.SetActive(false);
        }
        else
        {
            this.ClickAction = delegate ()
            {
                this.Click();
            };
            this.objWiz.SetActive(true);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                GameObject btnObject = hit.collider.gameObject;
                if (btnObject == this.gameObject && this.ClickAction != null)
                {
                    this.ClickAction.Invoke();
                }
            }
        }
    }

    void Click()
    {
        // Disarms itself first, so further clicks do nothing after the menu opens; UnfinishQuest
        // restores the handler.
        this.ClickAction = delegate ()
        {
        };

        Hashtable t = new Hashtable();
        t.Add("skillLevel", this.skillLevel);
        t.Add("questBlockID", this);
        AdvanceSingleton<GlobalController>.Instance.AddMenu("TipNewSkill", t, false, "Menus");
    }

    public void UnfinishQuest()
    {
        this.ClickAction = delegate ()
        {
            this.Click();
        };
    }

    public void finish_block()
    {
        // The effect spawns at the wizard's position, offset by -10 on z.
        PoolManager.Pools["pool_fx"].Spawn("efx_pickItem", this.objWiz.transform.position - new Vector3(0, 0, 10), Quaternion.identity);
        this.objWiz.SetActive(false);
        SaveBlockData();
    }

    public override void SaveBlockData()
    {
        // Sets the flag in memory only; no storage write happens here.
        this._mapBlockData.isLearnedSpell = true;
    }

    public override void InitializeBlock()
    {
        // Three states: learned hides the wizard and ignores clicks; activated but unlearned shows
        // it and renders it after 0.3 s; otherwise the wizard is hidden and clicks do nothing.
        if (this._mapBlockData.isLearnedSpell)
        {
            this.ClickAction = delegate ()
            {
            };
            this.objWiz.SetActive(false);
        }
        else if (this._mapBlockData.isActivated)
        {
            this.ClickAction = delegate ()
            {
                this.Click();
            };
            this.objWiz.SetActive(true);
            Go.Wait(this, 0.3f, delegate (AbstractGoTween obj)
            {
                RenderWizard();
            });
        }
        else
        {
            this.ClickAction = delegate ()
            {
            };
            this.objWiz.SetActive(false);
        }
    }

    protected override void initializeAfterLoad()
    {
        base.initializeAfterLoad();
        if (!this._mapBlockData.isLearnedSpell && this._mapBlockData.isActivated)
        {
            this.ClickAction = delegate ()
            {
                this.Click();
            };
            // After load the wizard appears after 1.2 s, later than the 0.3 s used in
            // InitializeBlock.
            Go.Wait(this, 1.2f, delegate (AbstractGoTween obj)
            {
                RenderWizard();
            });
        }
        else
        {
            this.ClickAction = delegate ()
            {
            };
        }
    }

    public void RenderWizard()
    {
        //if skill already learned don't render
        if (this._mapBlockData.isLearnedSpell)
        {
            this.objWiz.SetActive(false);
        }
        else
        {
            this.objWiz.SetActive(true);
            for (int i = 0; i < sprList.Count; ++i)
            {
                // Fades each sprite to full opacity over 0.4 s, while the shadow fades only to
                // half alpha.
                Go.to(this.sprList[i], 0.4f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 1), false).setEaseType(GoEaseType.SineOut), true);
            }
            Go.to(this.spr_shadow, 0.4f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 0.5f), false).setEaseType(GoEaseType.SineOut), true);

            // At 0.5 s, just after the 0.4 s fades end, the wizard speaks and a random greeting
            // plays.
            Go.Wait(this, 0.5f, delegate (AbstractGoTween obj)
            {
                MapEvents.Instance.ShowDialog("Dialogs/dialog_oldMan01", 2f, objWiz.transform.position + new Vector3(-10, 130, 0), objWiz.GetComponentInChildren<Animator>(), "idle2", 0, "gui");
                SoundManager.PlaySFX(this.sounds[UnityEngine.Random.Range(0, 3)]);
            });
        }
    }
}
