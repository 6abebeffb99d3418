/*
 * Tip menu shown when a skill unlocks at a given level. INI reads "skillLevel" and a
 * MapBlockWisdom under "questBlockID", and chains the block's finish_block onto endAction. It
 * finds the current hero's skill with a matching unlockLevel and attaches that skill to this
 * menu's object so its values can fill the text. It then unlocks the same-level skill in every
 * hero spec and saves.
 */
using System.Collections;
using UnityEngine;

public class TipNewSkill : Menu_base {

    [SerializeField]
    private tk2dTextMesh tMesh_leib;

    [SerializeField]
    private tk2dTextMesh tMesh_descr;

    [SerializeField]
    private tk2dBaseSprite spr_icon;

    private Skill s;

    private MapBlockWisdom block;

    public string[] ReturnDescription(HEXCOLORBASE hexColor, SkillData data) {
        // The localized entry is split on '#': part 0 is the name and part 1 the description, so
        // at least one '#' is needed. Part 1 is coloured first, then filled with values from s,
        // which must already be set; INI sets it before calling this.
        string[] readText = I2.Loc.ScriptLocalization.Get("Skill/" + data.skillID + "_description").Split('#');
        readText[1] = readText[1].ReturnStringColored(hexColor);
        readText[1] = readText[1].ReturnStringValues(s.GetValues());
        return readText;
    }

    public TipNewSkill() : base() { }

    protected override void INI(Hashtable h) {
        int unlockLevel = (int)h["skillLevel"];
        block = (MapBlockWisdom)h["questBlockID"];
        endAction += block.finish_block;
        // Find returns null if no skill has this unlockLevel, and reading _data.skillID would then
        // throw.
        SkillData _data = DataController.CurrentData.current_hero.ReturnSkills().Find(sk=> {
            return sk.unlockLevel == unlockLevel;
        });
        s = base.gameObject.AddComponent(_data.skillID) as Skill;
        spr_icon.SetSprite(_data.skillID);
        string[] renderedText = ReturnDescription(HEXCOLORBASE.lightMonochrome, _data);
       // The unlock applies to every hero spec, not just the current hero; specs with no skill at
       // this level are skipped.
       for (var i = 0; i < HeroSpec.heroSpecs.Count; i++) {
            var list = HeroSpec.heroSpecs[i].ReturnSkills();
            var skilldata = list.Find(sk => {
                return (sk!=null) && (sk.unlockLevel == unlockLevel);
            });
            if (skilldata != null)
                skilldata.isLocked = false;
        }
        tMesh_leib.text = renderedText[0];
        // maxChars is set to the text's own length so the mesh can hold the whole string.
        tMesh_leib.maxChars = tMesh_leib.text.Length;
        tMesh_descr.text = renderedText[1];
        tMesh_descr.maxChars = tMesh_descr.text.Length;
        // Saving after the isLocked changes keeps the unlocks.
        SkillData.Save();
    }
}
