/*
 * Draws the hero's HP, AT and SH values into three tagged text meshes and animates them when they
 * change. INITIALIZE must run first: it finds the meshes, writes the starting values, seeds the
 * shield tracker, sets the colours and registers with the hero. After that, the owner's render
 * event calls HandleBarEvent, which redraws the one stat named by the event. Each Render method
 * colours and pulses the text by comparing the value with a base value, and RenderSH also pops up
 * the shield lost.
 */
using UnityEngine;
using System;

public class UiHeroBehaviour : CoreBehaviour {


    public tk2dTextMesh tmesh_hp;
    tk2dTextMesh tmesh_at;
    public tk2dTextMesh tmesh_sh;

    /// <summary>
    /// One tween per stat, kept so that a new pulse can stop or finish the previous one.
    /// </summary>
    GoTween heartTween;
    GoTween shTween;
    GoTween atTween;

    [SerializeField]
    private Color BuffColor;
    [SerializeField]
    private Color HurtColor;
    [SerializeField]
    private Color DeBuffColor;

    void OnEnable()
    {
      
    }

    void OnDisable()
    {
       
    }

    protected override void CustomAwake()
    {
        base.CustomAwake();
        CoreParent.RenderUiEvent += HandleBarEvent;
    }

    public void INITIALIZE(float hp, float at, float sh)
    {
        
        tmesh_hp = GameObject.FindGameObjectWithTag("UI_hero_hp").GetComponent<tk2dTextMesh>();
        tmesh_at = GameObject.FindGameObjectWithTag("UI_hero_at").GetComponent<tk2dTextMesh>();
        tmesh_sh = GameObject.FindGameObjectWithTag("UI_hero_sh").GetComponent<tk2dTextMesh>();

        tmesh_hp.text = hp.ToString();
        tmesh_at.text = at.ToString();
        tmesh_sh.text = sh.ToString();
        // curSHVal holds the last shown shield value; RenderSH uses it to work out how much was
        // lost.
        curSHVal = sh;

        // These assignments replace any colours set in the inspector.
        HurtColor = new Color(1,0,0,1);
        BuffColor = new Color(0, 1, 0, 1);
        DeBuffColor = new Color(240/255f, 0, 1, 1);

        GetComponent<ObjectHero>().uiBehaviour = this;

    }

    /// <summary>
    /// Unlike HandleBarEvent, this compares against adjusted base values and redraws all three
    /// stats.
    /// </summary>
    void HandleBar(EventArgs _args)
    {
            ObjectDataCreature data = CoreParent.ReturnObjectData() as ObjectDataCreature;

            RenderHP(data.VitalParameteres.Params["HP"].CurrentValue, data.VitalParameteres.Params["HP"].adjustedBaseValue);
            RenderSH(data.VitalParameteres.Params["SH"].CurrentValue, data.VitalParameteres.Params["SH"].adjustedBaseValue);
            RenderAT(data.VitalParameteres.Params["AT"].CurrentValue, data.VitalParameteres.Params["AT"].adjustedBaseValue);
    }

    float curSHVal = 0;

    public void HandleBarEvent(EventArgs _args)
    {
        UiBarEventArgs data = _args as UiBarEventArgs;

        // Arguments of any other type are ignored.
        if (data == null)
            return;

        ObjectDataCreature od = CoreParent.ReturnObjectData() as ObjectDataCreature;

        switch (data.uType)
        {
            case UiBarEventArgs.UTYPE.hp:
                RenderHP(od.VitalParameteres.Params["HP"].CurrentValue, od.VitalParameteres.Params["HP"].BaseValue);
                break;

            case UiBarEventArgs.UTYPE.at:
                RenderAT(od.VitalParameteres.Params["AT"].CurrentValue, od.VitalParameteres.Params["AT"].BaseValue);
                break;

            case UiBarEventArgs.UTYPE.sh:
                RenderSH(od.VitalParameteres.Params["SH"].CurrentValue, od.VitalParameteres.Params["SH"].BaseValue);
                break;
        }
    }

    public void RenderHP(float val, float baseValue_hp)
    {
        // Above base, the text turns the buff colour and pulses for 0.4 seconds. Below base, it
        // turns the hurt colour with a faster 0.1 second pulse. Equal resets it to white.
        if (val > baseValue_hp)
        {
            if (heartTween != null)
                heartTween.pause();

            tmesh_hp.color = BuffColor;

            heartTween = Go.to(tmesh_hp.transform, 0.4f, new GoTweenConfig().scale(0.5f, true).setEaseType(GoEaseType.BackOut).setIterations(2, GoLoopType.PingPong));
            heartTween.play();
        }
        else if (val < baseValue_hp)
        {
            tmesh_hp.color = HurtColor;

            // Finishing the old pulse and resetting the scale to 1 keeps repeated hits from
            // leaving the text enlarged.
            if (heartTween != null)
            {
                heartTween.pause();
                heartTween.complete();
                tmesh_hp.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            heartTween = Go.to(tmesh_hp.transform, 0.1f, new GoTweenConfig().scale(0.5f, true).setEaseType(GoEaseType.SineOut).setIterations(2, GoLoopType.PingPong));
            heartTween.play();
        }
        else
            tmesh_hp.color = new Color(1, 1, 1, 1);

        tmesh_hp.text = val.ToString();
    }

    public void RenderAT(float val, float baseValue_at)
    {
        // Same scheme as RenderHP, but lowered attack uses the debuff colour and both pulses last
        // 0.1 seconds.
        if (val > baseValue_at)
        {
            if (atTween != null)
                atTween.pause();

            tmesh_at.color = BuffColor;

            atTween = Go.to(tmesh_at.transform, 0.1f, new GoTweenConfig().scale(0.5f, true).setEaseType(GoEaseType.SineOut).setIterations(2, GoLoopType.PingPong));
            atTween.play();
        }
        else if (val < baseValue_at)
        {
            tmesh_at.color = DeBuffColor;

            if (atTween != null)
            {
                atTween.pause();
                atTween.complete();
                tmesh_at.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            atTween = Go.to(tmesh_at.transform, 0.1f, new GoTweenConfig().scale(0.5f, true).setEaseType(GoEaseType.SineOut).setIterations(2, GoLoopType.PingPong));
            atTween.play();
        }
        else
            tmesh_at.color = new Color(1, 1, 1, 1);

        tmesh_at.text = val.ToString();
    }

    public void RenderSH(float val, float baseValue_sh)
    {

        // Shield lost since the last call, never negative and capped at 999: 10 down to 4 gives 6,
        // while a rise gives 0.
        float delta = Mathf.Clamp(curSHVal-val,0,999);

        curSHVal = val;

        // A shield equal to base, or of zero, goes to the branch that resets the colour to white
        // without a pulse.
        if (val > baseValue_sh)
        {
            if (shTween != null)
                shTween.pause();
            
            shTween = Go.to(tmesh_sh.transform, 0.4f, new GoTweenConfig().scale(1f, true).setEaseType(GoEaseType.BounceInOut).setIterations(2, GoLoopType.PingPong));
            shTween.play();
        }
        else if (val < baseValue_sh&&val!=0)
        {
            if (shTween != null)
            {
                shTween.pause();
                shTween.complete();
                tmesh_sh.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            shTween = Go.to(tmesh_sh.transform, 0.1f, new GoTweenConfig().scale(0.5f, true).setEaseType(GoEaseType.SineOut).setIterations(2, GoLoopType.PingPong));
            shTween.play();
        }
        else
            tmesh_sh.color = new Color(1, 1, 1, 1);

            // Any loss spawns an orange damage text 80 units above the shield readout, even when
            // the shield is now zero.
            if (delta != 0f)
            {
                Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(delta.ToString(), tmesh_sh.transform.position + new Vector3(0, 80, 0), TEXTCOLORTYPE.orange, "DamageText", gameObject, 0.6f));
            }

        tmesh_sh.text = val.ToString();
    }
}
