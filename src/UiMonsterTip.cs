/*
 * Fills a monster info popup from a Hashtable holding a monster id and that monster's creature
 * data. It spawns an inert copy of the monster prefab as a portrait, then writes the localized
 * name, description, race, HP, attack, elemental values and grouped traits into text meshes. INI
 * must run first, because every setter reads the stored table. While the popup is open, a left
 * click on one of the element colliders shows a localized hint about elemental weakness.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class UiMonsterTip : Menu_base {

    [SerializeField]
    tk2dBaseSprite spr_fader;
    [SerializeField]
    tk2dTextMesh tmesh_elemFire;
    [SerializeField]
    tk2dTextMesh tmesh_elemIce;
    [SerializeField]
    tk2dTextMesh tmesh_elemPoison;
    [SerializeField]
    tk2dTextMesh tmesh_elemShock;

    [SerializeField]
    tk2dTextMesh tmesh_race;

    [SerializeField]
    tk2dTextMesh leib_elementals;
    [SerializeField]
    tk2dTextMesh leib_traits;
    [SerializeField]
    tk2dTextMesh leib_traitsDescr;
    [SerializeField]
    tk2dTextMesh leib_effects;
    [SerializeField]
    tk2dTextMesh leib_name;
    [SerializeField]
    tk2dTextMesh leib_hp;
    [SerializeField]
    tk2dTextMesh leib_at;

    [SerializeField]
    tk2dTextMesh tmesh_description;

    [SerializeField]
    Transform transform_monster;

    [SerializeField]
    private BoxCollider[] elemColliders = new BoxCollider[4];

    GameObject obj_doll;

    /// <summary>
    /// The table passed to INI; SetElements, SetDescription and SetTraits each read its
    /// "monsterDATA" entry as ObjectDataCreature.
    /// </summary>
    Hashtable h;

    // ReSharper disable once UnusedMember.Global
    protected override void INI(Hashtable h)
    {
        this.h = h;

        string monsterID = (string)h["monsterID"];
        
        CreateDoll(monsterID);
        SetDescription(monsterID);
        SetElements();
        SetTraits();
        SetEffects();
    }

    void CreateDoll(string monsterID)
    {
        // Reopening the tip replaces the old portrait instead of adding another copy.
        if (obj_doll != null)
        {
            Destroy(obj_doll);
        }

        obj_doll = Instantiate(Resources.Load(monsterID), transform.position-new Vector3(0,0,0.3f), Quaternion.identity) as GameObject;

        // The monster script is disabled so the portrait does not act as a live monster. The
        // prefab must carry both ObjectMonster and LayerBehaviour components.
        obj_doll.GetComponent<ObjectMonster>().enabled = false;
        obj_doll.transform.parent = transform_monster;
        obj_doll.transform.localPosition = new Vector3(-5, 80, -10);
        obj_doll.GetComponent<LayerBehaviour>().ChangeLayer(4, 1);  
        obj_doll.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
    }

    void SetElements()
    {
        ObjectDataCreature data = (ObjectDataCreature)h["monsterDATA"];

        // Hidden elements show "???" in place of the value.
        tmesh_elemFire.text = data.FireElement.isHidden ? "???" : data.FireElement.val.ToString();

        tmesh_elemIce.text = data.IceElement.isHidden ? "???" : data.IceElement.val.ToString();

        tmesh_elemPoison.text = data.PoisonElement.isHidden ? "???" : data.PoisonElement.val.ToString();

        tmesh_elemShock.text = data.ShockElement.isHidden ? "???" : data.ShockElement.val.ToString();
    }

    void SetDescription(string monsterID)
    {
        // The localized entry must hold the name and description separated by '#'. The name is the
        // text before the first '#', and the description runs up to any next '#'. Without any '#',
        // strs[1] throws.
        string[] strs = ScriptLocalization.Get("enemies/" + monsterID).Split('#');
        leib_name.text = strs[0];
        // maxChars is set to the text length so the mesh shows the whole string.
        leib_name.maxChars = leib_name.text.Length;
        tmesh_description.text = strs[1];
        tmesh_description.maxChars = strs[1].Length;
        ObjectDataCreature data = (ObjectDataCreature)h["monsterDATA"];
        leib_hp.text = data.VitalParameteres.Params["HP"].CurrentValue.ToString();
        leib_at.text = data.VitalParameteres.Params["AT"].CurrentValue.ToString();
        // The race key is the enum name appended to "enemies/".
        tmesh_race.text = ScriptLocalization.Get("enemies/" + data.race);
        // Each race sets a two-tone gradient from 0–255 channel values. For example, UndeadRace
        // keeps white for color and uses (150,150,255)/255 ≈ (0.59, 0.59, 1.0) for color2. Races
        // not listed keep the colors from the previous tip.
        switch (data.race)
        {
            case RACE.CommonRace:
                tmesh_race.color = new Color((float)255 / 255, (float)255 / 255, (float)255 / 255, 1);
                tmesh_race.color2 = new Color((float)255 / 255, (float)255 / 255, (float)255 / 255, 1);
                break;
            case RACE.UndeadRace:
                tmesh_race.color = new Color((float)255 / 255, (float)255 / 255, (float)255 / 255, 1);
                tmesh_race.color2 = new Color((float)150 / 255, (float)150 / 255, (float)255 / 255, 1);
                break;
            case RACE.SandRace:
                tmesh_race.color = new Color((float)255 / 255, (float)255 / 255, (float)255 / 255, 1);
                tmesh_race.color2 = new Color((float)150 / 255, (float)240 / 255, (float)150 / 255, 1);
                break;
            case RACE.GreenskinRace:
                tmesh_race.color = new Color((float)255 / 255, (float)255 / 255, (float)255 / 255, 1);
                tmesh_race.color2 = new Color((float)150 / 255, (float)245 / 255, (float)150 / 255, 1);
                break;
            case RACE.DemonRace:
                tmesh_race.color = new Color((float)255 / 255, (float)200 / 255, (float)75 / 255, 1);
                tmesh_race.color2 = new Color((float)255 / 255, (float)130 / 255, (float)0 / 255, 1);
                break;
            default: break;
        }
    }

    void SetTraits()
    {
        ObjectDataCreature data = (ObjectDataCreature)h["monsterDATA"];
        List<string> traitsIds = data.ReturnTraits();
        if (traitsIds.Count > 0)
        {
            leib_traitsDescr.text = string.Empty;

            // Keeps every registered Trait whose Name matches one of the creature's trait ids, in
            // TraitsList order.
            List<Trait> traits = Trait.TraitsList.FindAll(element =>
            {
                for (int i = 0; i < traitsIds.Count; i++)
                {
                    if (element.Name == traitsIds[i])
                        return true;
                }
                return false;
            });

            // Three sections are written: battle cries on one line after a label, plain traits one
            // per line, and deathrattles on a last line after a label. Each section is colored and
            // appended even when it is empty.
            List<Trait> finA = traits.FindAll(t => t.trait_type == TRAITTYPE.battlecry);
            string st = string.Empty;
            if (finA.Count > 0)
            {
                st = ScriptLocalization.Get("traits/BattleCry") + " ";
                foreach (Trait t in finA)
                {
                    st += ScriptLocalization.Get("traits/" + t.Name) + ", ";
                }
                // Drops the trailing ", ", so battle cries A and B give "<label> A, B" before the
                // newline.
                st = st.Remove(st.Length - 2);
                st += "\n";
            }

            leib_traitsDescr.text += st.ReturnStringColored(HEXCOLORBASE.lightMonochrome);

            finA = traits.FindAll(t => t.trait_type == TRAITTYPE.trait);
            st = string.Empty;
            if (finA.Count > 0)
            {
                foreach (Trait t in finA)
                {
                    st += ScriptLocalization.Get("traits/" + t.Name) + "\n";
                }
            }

            leib_traitsDescr.text += st.ReturnStringColored(HEXCOLORBASE.lightMonochrome);

            finA = traits.FindAll(t => t.trait_type == TRAITTYPE.deathrattle);
            st = string.Empty;
            if (finA.Count > 0) 
            {
                st = ScriptLocalization.Get("traits/Deathrattle") + " ";

                foreach (Trait t in finA)
                {
                    st += ScriptLocalization.Get("traits/" + t.Name) + ", ";
                }
                st = st.Remove(st.Length - 2);
            }
            leib_traitsDescr.text += st.ReturnStringColored(HEXCOLORBASE.lightMonochrome);
            // Sized to the whole combined text, including whatever ReturnStringColored added.
            leib_traitsDescr.maxChars = leib_traitsDescr.text.Length;
        }
        else
        {
            // Clears any trait text left from the previous monster.
            leib_traitsDescr.text = string.Empty;
        }
    }

    void SetEffects()
    {

    }

    void Update()
    {
        // Checked every frame while the popup exists; only the frame the left button goes down
        // starts a raycast.
        if (Input.GetMouseButtonDown(0))
        {
            CheckElement();
        }
    }

    void CheckElement()
    {
        // Casts from the main camera through the cursor. Only the first collider hit counts, so a
        // collider in front of an element collider blocks the hint.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            for (int i = 0; i < elemColliders.Length; i++) 
            {
                if (hit.collider == elemColliders[i])
                {
                    UiBlobNotify.MakeInfoBlob(ScriptLocalization.Get("descr/descr_elementWeakness"), new Vector3(0, 100, -10));
                }
            }
        }
    }
}
