/*
 * Fills a skill-training description panel. ShowDescription chooses a level-cap tip for locked
 * skills, ShowSkill for a few skill IDs, and ShowAttribute for the rest. ShowAttribute builds
 * colored label, upgrade-counter and price texts from a localized string split on '@'. ShowTip and
 * ShowLevelCap swap the panel to the tip block instead, and AlertNotEnoughCash flashes the price.
 */
using UnityEngine;

public class MenuLevelUpDescription : MonoBehaviour {
    [SerializeField]
    GameObject obj_desctiptionBlock;
    [SerializeField]
    GameObject obj_tipBlock;

    [SerializeField]
    tk2dTextMesh tMesh_leib;
    [SerializeField]
    tk2dTextMesh tMesh_leibUp;
    [SerializeField]
    tk2dTextMesh tMesh_descr;
    [SerializeField]
    tk2dTextMesh tMesh_tip;
    [SerializeField]
    tk2dTextMesh tMesh_price;

    [SerializeField]
    MenuLevelUp menu;
    
    public void AlertNotEnoughCash() {
        Color badRed = new Color(1, 0, 0, 1);
        // Killing earlier tweens and resetting to white lets repeated alerts restart cleanly. Six
        // ping-pong iterations of 0.1 s end back on white after 0.6 s.
        Go.killAllTweensWithTarget(tMesh_price);
        tMesh_price.color = new Color(1, 1, 1, 1);
        Go.to(tMesh_price, 0.1f, new GoTweenConfig().tk2dColorProp(badRed, false).setEaseType(GoEaseType.SineInOut).setIterations(6, GoLoopType.PingPong));
    }
    public void ShowTip() {
        obj_desctiptionBlock.gameObject.SetActive(false);
        obj_tipBlock.gameObject.SetActive(true);
        tMesh_tip.text = I2.Loc.ScriptLocalization.Get("training/tip");
        tMesh_tip.maxChars = tMesh_tip.text.Length;
        Go.to(tMesh_tip.transform, 0.2f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
    }
    public void ShowDescription(SkillTraySlot selectedSlot) {
        if (selectedSlot.skill == null) {
            return;
        }
        // A skill whose unlock level is above the hero's level shows the required level instead of
        // details; for example, unlock level 5 at hero level 3.
        if (selectedSlot.skill.ReturnUnlockLevel() > DataController.CurrentData.current_hero.HeroLevel) {
            ShowLevelCap(selectedSlot.skill.ReturnUnlockLevel());
            return;
        }
        obj_desctiptionBlock.gameObject.SetActive(true);
        obj_tipBlock.gameObject.SetActive(false);
        if (selectedSlot.skill.numberID == 4 || selectedSlot.skill.numberID == 5 || selectedSlot.skill.numberID == 8 || selectedSlot.skill.numberID == 12) ShowSkill(selectedSlot.skill);
        else ShowAttribute(selectedSlot.skill);
    }
    void ShowAttribute(HeroSkillSlot elem) {
        // The localized entry holds the label before '@' and the description after it; it must
        // contain '@' for descArr[1] to exist.
        string[] descArr = I2.Loc.ScriptLocalization.Get("descr/" + elem.ReturnLocID()).Split('@');
        string t = string.Empty;
        string t2 = string.Empty;
        // Below the max upgrade the label shows the current base value and the next value; at max
        // it shows only the current value.
        if (elem.currentUpgrade != elem.ReturnMaxUpgrade()) {
            t = descArr[0] + " :  " + DataController.CurrentData.current_hero.hVals[elem.id].BaseValue + "  >>  ^2" + elem.ReturnNewValue() + " " + elem.extraDigit;
            // Inserting ^1 at index 1, then ^6 at index 0, gives the first letter code ^6 and the
            // rest ^1, e.g. 'HP : 10' becomes '^6H^1P : 10'. ReturnStringColored is then applied
            // with the dark palette.
            t2 = t.Insert(1, "^1");
            t2 = t2.Insert(0, "^6");
            t = t2.ReturnStringColored(HEXCOLORBASE.dark);
            tMesh_leib.text = t;
            // maxChars is set to the text length so the mesh shows the whole string.
            tMesh_leib.maxChars = tMesh_leib.text.Length;
        } else {
            t = descArr[0] + " :  " + elem.currentValue + " " + elem.extraDigit;
            t2 = t.Insert(1, "^1");
            t2 = t2.Insert(0, "^6");
            t = t2.ReturnStringColored(HEXCOLORBASE.dark);
            tMesh_leib.text = t;
            tMesh_leib.maxChars = tMesh_leib.text.Length;
        }

        string s = "^1" + descArr[1];
        s = s.ReturnStringColored(HEXCOLORBASE.dark);
        tMesh_descr.text = descArr[1];
        tMesh_descr.maxChars = tMesh_descr.text.Length;

        tMesh_leibUp.text = I2.Loc.ScriptLocalization.Get("training/perkLvl") + " " + elem.currentUpgrade + " / " + elem.ReturnMaxUpgrade();
        tMesh_leibUp.maxChars = tMesh_leibUp.text.Length;

        tMesh_price.text = elem.ReturnCalculatedPrice().ToString();
    }
    void ShowSkill(HeroSkillSlot elem) {
    }
    public void ShowLevelCap(int needLevel) {
        obj_desctiptionBlock.gameObject.SetActive(false);
        obj_tipBlock.gameObject.SetActive(true);
        string s = I2.Loc.ScriptLocalization.Get("words/words_reachLevel");
        s = s.ReturnStringColored(HEXCOLORBASE.dark);
        // Replaces the @val0 placeholder with the required level.
        s = ExtensionMethods.ReturnStringIds(s,new System.Collections.Generic.Dictionary<string,string>(){{"@val0",needLevel.ToString()}});
        tMesh_tip.text = s;
        tMesh_tip.maxChars = tMesh_tip.text.Length;
        Go.to(tMesh_tip.transform, 0.2f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
    }
}
