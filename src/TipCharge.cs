/*
 * Tooltip menu for the charge bar. It shows a localized charge description together with the name,
 * description and icon of two passive skills. INI reads a List<string> stored under "skillsID" and
 * looks up hero components with those type names. It renders the first skill into the *0 fields
 * and the second into the *1 fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TipCharge : Menu_base {

    [SerializeField]
    private tk2dTextMesh tmesh_descriptionCharge;
    [SerializeField]
    private tk2dTextMesh tmesh_descriptionPassive0;
    [SerializeField]
    private tk2dTextMesh tmesh_descriptionPassive1;
    [SerializeField]
    private tk2dTextMesh tmesh_namePassive0;
    [SerializeField]
    private tk2dTextMesh tmesh_namePassive1;

    [SerializeField]
    private tk2dBaseSprite spr_passive0;

    [SerializeField]
    private tk2dBaseSprite spr_passive1;

    public TipCharge() : base() { }

    protected override void INI(Hashtable h) {
        base.INI(h);
        tmesh_descriptionCharge.text = I2.Loc.ScriptLocalization.Get("descr/descr_chargeBar").ReturnStringColored(HEXCOLORBASE.lightMonochrome);

        // The cast throws if the entry is not a List<string>. The list needs at least two IDs, and
        // only the first two are used.
        List<string> _skillsID = (List<string>)h["skillsID"];

        // GetComponent(string) looks a component up by its type name. If it is missing or is not a
        // Skill, the result is null and RenderSkillInfo then throws.
        Skill skill1 = ObjectHero.Instance.GetComponent(_skillsID[0]) as Skill;
        Skill skill2 = ObjectHero.Instance.GetComponent(_skillsID[1]) as Skill;
        RenderSkillInfo1(skill1);
        RenderSkillInfo2(skill2);
    }

    private void RenderSkillInfo1(Skill skilldata) {
        // Index 0 of the returned array is the name and index 1 the description. The sprite is
        // looked up by skill ID, so sprite names must match skill IDs.
        string[] renderedText = skilldata.ReturnDescription(HEXCOLORBASE.lightMonochrome);
        tmesh_namePassive0.text = renderedText[0];
        tmesh_descriptionPassive0.text = renderedText[1];
        spr_passive0.SetSprite(skilldata.skillData.skillID);
    }

    private void RenderSkillInfo2(Skill skilldata) {
        string[] renderedText = skilldata.ReturnDescription(HEXCOLORBASE.lightMonochrome);
        tmesh_namePassive1.text = renderedText[0];
        tmesh_descriptionPassive1.text = renderedText[1];
        spr_passive1.SetSprite(skilldata.skillData.skillID);
    }

}
