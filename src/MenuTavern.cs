/*
 * Lets the hero rest at a tavern, spending one meat per rest to restore HP shown on a health bar.
 * INI sizes the bar from current over maximum HP and picks one of three texts: full health, no
 * meat, or the restore amount. Each Event_Rest spends meat, grows a local HP total, re-tweens the
 * bar and re-picks the text. The heal itself is only accumulated in valToAdd; AddHps, attached to
 * endAction, adds that sum to the hero's HP in one step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuTavern : Menu_base {

    [SerializeField]
    tk2dSlicedSprite bar_spr;
    [SerializeField]
    tk2dTextMesh txt_leib;
    [SerializeField]
    tk2dTextMesh txt_description;
    [SerializeField]
    tk2dTextMesh txt_description2;
    [SerializeField]
    GameObject obj_bar;
    /// <summary>
    /// Bar width range: the fraction HP/BASE_HPVALUE is scaled by maxVal and clamped, so the bar
    /// never drops below minVal or grows past maxVal.
    /// </summary>
    [SerializeField]
    float minVal=3;
    [SerializeField]
    float maxVal = 134.5f;
    [SerializeField] tk2dSpriteAnimator blink_elem;
    [SerializeField] tk2dSpriteAnimator blink_button;
    
    /// <summary>
    /// Running HP total including the rests taken so far; the hero's HP_VAL is not touched until
    /// AddHps.
    /// </summary>
    float curValHP;
    /// <summary>
    /// Sum of all heals during this visit, reset to zero on each enable.
    /// </summary>
    float valToAdd;
    protected override void OnEnable() {
        valToAdd = 0;
        // AddHps is hooked before base.OnEnable and unhooked in OnDisable, so one handler is
        // attached per enable.
        endAction += AddHps;
        base.OnEnable();
        Messenger.AddListener("Event_Rest", Event_Rest);
    }
    protected override void OnDisable() {
        endAction -= AddHps;
        base.OnDisable();
        Messenger.RemoveListener("Event_Rest", Event_Rest);
        
    }
    protected override void INI(Hashtable h) {
        string s = (string)h["tavernName"];
        txt_leib.text = s;
        txt_leib.maxChars = s.Length;
        // Example: HP 50 of 100 gives 50/100*134.5 = 67.25; HP 1 gives 1.345, which is clamped up
        // to 3.
        float val = ObjectHero.Instance.HP_VAL / ObjectHero.Instance.BASE_HPVALUE * maxVal;
        val = Mathf.Clamp(val, minVal, maxVal);
        bar_spr.dimensions = new Vector2(val, 41);
        curValHP = ObjectHero.Instance.HP_VAL;
        // Full health is checked before meat, so a hero at full health sees that text even when
        // meat is available.
        if (ObjectHero.Instance.HP_VAL >= ObjectHero.Instance.BASE_HPVALUE) {
            obj_bar.SetActive(false);
            txt_description.gameObject.SetActive(false);
            txt_description2.gameObject.SetActive(true);
            txt_description2.text = I2.Loc.ScriptLocalization.Get("hideout/tavern_fullHealth");
            txt_description2.maxChars = txt_description2.text.Length;
        } else if (ObjectHero.Instance.Meat_VALUE<1) {
            obj_bar.SetActive(false);
            txt_description.gameObject.SetActive(false);
            txt_description2.gameObject.SetActive(true);
            txt_description2.text = I2.Loc.ScriptLocalization.Get("hideout/tavern_noMeat");
            txt_description2.maxChars = txt_description2.text.Length;
        }
        else {
            obj_bar.SetActive(true);
            txt_description.gameObject.SetActive(true);
            txt_description2.gameObject.SetActive(false);
            string t = I2.Loc.ScriptLocalization.Get("hideout/tavern_descr");
            t = StringParser.ReturnStringColored(t, HEXCOLORBASE.dark);
            // The restore amount comes from the hero's HPTAVERNRESTORE vital and replaces [val] in
            // the text.
            float val2=ObjectHero.Instance.ReturnVital("HPTAVERNRESTORE").CurrentValue;

            t = StringParser.ReturnStringValueById(t, new List<string>() { "[val]" }, new List<string>() { val2.ToString() });
            txt_description.text = t;
            txt_description.maxChars = txt_description.text.Length;
        }
    }

    void Event_Rest() {
        Messenger.Broadcast("event_sparkMeat");
        ObjectHero.Instance.Meat_VALUE--;
        float valToRestore=ObjectHero.Instance.ReturnVital("HPTAVERNRESTORE").CurrentValue;
        Heal(valToRestore);
        // Uses curValHP, not HP_VAL, because the heal is still pending. Example: 95 of 100 plus 20
        // gives 115, so the width is 153.9, clamped to 134.5, and the full-health branch below
        // hides the bar.
        float val = curValHP / ObjectHero.Instance.BASE_HPVALUE * maxVal;
        val = Mathf.Clamp(val, minVal, maxVal);
        Go.to(bar_spr, 0.1f, new GoTweenConfig().vector2Prop("dimensions", new Vector2(val, 41), false).setEaseType(GoEaseType.Linear));
        Go.to(bar_spr, 0.1f, new GoTweenConfig().tk2dColorProp(new Color(1,1,1,1), false).setEaseType(GoEaseType.Linear).setIterations(2,GoLoopType.PingPong));
        blink_elem.gameObject.SetActive(true);
        // Each blink animator hides itself when its clip completes, so a new rest can show it
        // again.
        blink_elem.SetCompleteEvent(delegate(tk2dSpriteAnimator _anim) {
            blink_elem.gameObject.SetActive(false); 
        });
        blink_elem.Play();
        blink_button.gameObject.SetActive(true);
        blink_button.SetCompleteEvent(delegate(tk2dSpriteAnimator _anim) {
            blink_button.gameObject.SetActive(false);
        });
        blink_button.Play();
        if (curValHP >= ObjectHero.Instance.BASE_HPVALUE) {
            obj_bar.SetActive(false);
            txt_description.gameObject.SetActive(false);
            txt_description2.gameObject.SetActive(true);
            txt_description2.text = I2.Loc.ScriptLocalization.Get("hideout/tavern_fullHealth");
            txt_description2.maxChars = txt_description2.text.Length;
        }
        else if (ObjectHero.Instance.Meat_VALUE < 1) {
            obj_bar.SetActive(false);
            txt_description.gameObject.SetActive(false);
            txt_description2.gameObject.SetActive(true);
            txt_description2.text = I2.Loc.ScriptLocalization.Get("hideout/tavern_noMeat");
            txt_description2.maxChars = txt_description2.text.Length;
        }
        else {
            obj_bar.SetActive(true);
            txt_description.gameObject.SetActive(true);
            txt_description2.gameObject.SetActive(false);
            string t = I2.Loc.ScriptLocalization.Get("hideout/tavern_descr");
            t = StringParser.ReturnStringColored(t, HEXCOLORBASE.dark);
            t = StringParser.ReturnStringValueById(t, new List<string>() { "[val]" }, new List<string>() { valToRestore.ToString() });
            txt_description.text = t;
            txt_description.maxChars = txt_description.text.Length;
        }
    }

    void Heal(float val) {
        valToAdd += val;
        curValHP+=val;
    }
    void AddHps() {
        // Skips when no rest was taken this visit.
        if (valToAdd == 0) return;
        ObjectHero.Instance.HP_VAL += valToAdd;
    }
}
