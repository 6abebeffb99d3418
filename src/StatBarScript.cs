/*
 * One bar in a stat panel that shows a hero's value for its configured stat. INI computes the
 * number and loads a localized description split on '@'. ShowUp and ShutDown fade and slide the
 * bar in or out, and clicks select it. The static selectedBar holds at most one selected bar
 * across all instances. Selecting sets the first sprite to "barSelected" and sends the description
 * to Hero_stats. Unselecting restores "bar" and broadcasts RevertSkillDescription. Every
 * instance's Update raycasts on each left click, so a single click is processed once per active
 * bar.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class StatBarScript : MonoBehaviour
{
    #region -----STATIC-----

    /// <summary>
    /// Shared by every bar, and null means no bar is selected. Only _Click, CheckForUnselect and
    /// the tag branches in Update write it.
    /// </summary>
    public static StatBarScript selectedBar = null;

    #endregion

    #region -----SERIALIZEFIELDS-----

    [SerializeField]
    private STATBARTYPE barType;

    [SerializeField]
    private tk2dTextMesh tMesh_value = null;

    [SerializeField]
    private bool showfromleft = true;

    /// <summary>
    /// sprites[0] is the sprite renamed on select and unselect, and Start hides sprites[2] when
    /// percentages are off, so both indices must exist.
    /// </summary>
    [SerializeField]
    private List<tk2dSprite> sprites = new List<tk2dSprite>();

    [SerializeField]
    private List<tk2dTextMesh> texts = new List<tk2dTextMesh>();

    [SerializeField]
    private bool isProcentsActive = true;

    #endregion
    #region -----PRV SERIRALIZEFIELDS-----

    /// <summary>
    /// Zero means "not captured yet". The first ShowUp records the local position, and later calls
    /// restore it before sliding.
    /// </summary>
    private Vector3 basePos = Vector3.zero;

    #endregion

    #region -----PROPERTIES-----
    /// <summary>
    /// INI replaces this with however many pieces the localized text splits into on '@'. SelectUp
    /// passes those pieces to Hero_stats.
    /// </summary>
    private string[] dataInfo = new string[2];

    #endregion

    #region -----UNITY METHODS-----

    private void Awake()
    {
    }

    private void Start()
    {
        if (!isProcentsActive)
            sprites[2].gameObject.SetActive(false);
    }

    #endregion
    #region -----METHODS-----

    public void ShowUp()
    {
        if (basePos == Vector3.zero)
        {
            basePos = transform.localPosition;
        }
        else
        {
            // The bar is reset to its base position because the slide-in below is relative, and
            // ShutDown has moved it 40 units down.
            transform.localPosition = basePos;
        }

        gameObject.SetActive(true);

        // A single config is shared by all sprites; each sprite is set to transparent white and
        // fades to opaque white, so any previous tint is lost.
        GoTweenConfig conf = new GoTweenConfig().setEaseType(GoEaseType.CubicIn)
                    .colorProp("color", new Color(1f, 1f, 1f, 1f));

        foreach (var spr in sprites)
        {
            spr.color = new Color(1f, 1f, 1f, 0f);
            GoTween tw = new GoTween(spr, 0.2f, conf);
            Go.addTween(tw);
        }

        foreach (var t in texts)
        {
            // Texts keep their own RGB and only fade their alpha from 0 to 1.
            t.color = new Color(t.color.r, t.color.g, t.color.b, 0f);
            conf = new GoTweenConfig().setEaseType(GoEaseType.CubicIn)
                    .colorProp("color", new Color(t.color.r, t.color.g, t.color.b, 1f));
            GoTween tw = new GoTween(t, 0.2f, conf);
            Go.addTween(tw);
        }

        // This is a relative slide on x: +60 from the left, otherwise -50. A base x of 100 ends at
        // 160 or 50.
        float val = 60f;
        if (!showfromleft)
        {
            val = -50f;
        }

        conf = new GoTweenConfig().setEaseType(GoEaseType.CubicIn)
            .vector3Prop("position", new Vector3(val, 0f, 0f), true);
        GoTween tw2 = new GoTween(transform, 0.3f, conf);
        Go.addTween(tw2);
    }

    /// <summary>
    /// ShutDown fades everything to alpha 0 and slides 40 units down, but it leaves the object
    /// active.
    /// </summary>
    public void ShutDown()
    {
        GoTweenConfig conf = new GoTweenConfig().setEaseType(GoEaseType.CubicIn)
                    .colorProp("color", new Color(1f, 1f, 1f, 0f));

        foreach (var spr in sprites)
        {
            GoTween tw = new GoTween(spr, 0.2f, conf);
            Go.addTween(tw);
        }

        foreach (var t in texts)
        {
            conf = new GoTweenConfig().setEaseType(GoEaseType.CubicIn)
                    .colorProp("color", new Color(t.color.r, t.color.g, t.color.b, 0f));
            GoTween tw = new GoTween(t, 0.2f, conf);
            Go.addTween(tw);
        }

        conf = new GoTweenConfig().setEaseType(GoEaseType.CubicIn)
            .vector3Prop("position", new Vector3(0, -40, 0), true);
        GoTween tw2 = new GoTween(transform, 0.3f, conf);
        Go.addTween(tw2);
    }

    /// <summary>
    /// Each stat's value is its adjusted base plus the bonus from items. HP also adds red crystals
    /// and SH adds green crystals; for example, base 50, items 10 and 3 red crystals give 63.
    /// </summary>
    public void INI(HeroSpec h)
    {
        float value = 0f;
        // A barType outside these six cases leaves value at 0 and keeps the previous dataInfo.
        switch (barType)
        {
            case STATBARTYPE.hp:
                value = h.hVals["HP"].adjustedBaseValue + h.ReturnValuesWithItems(VITALTYPE.HP) + DataController.CurrentData.gameStatistics.data.redCrystals;
                dataInfo = ScriptLocalization.Get("descr/descr_vitality").Split(new char[] { '@' });
                break;
            case STATBARTYPE.at:
                value = h.hVals["AT"].adjustedBaseValue + h.ReturnValuesWithItems(VITALTYPE.AT);
                dataInfo = ScriptLocalization.Get("descr/descr_damage").Split(new char[] { '@' });
                break;
            case STATBARTYPE.sh:
                value = h.hVals["SH"].adjustedBaseValue + h.ReturnValuesWithItems(VITALTYPE.SH) + DataController.CurrentData.gameStatistics.data.greenCrystals;
                dataInfo = ScriptLocalization.Get("descr/descr_armor").Split(new char[] { '@' });
                break;
            case STATBARTYPE.crit:
                value = h.hVals["CRIT"].adjustedBaseValue + h.ReturnValuesWithItems(VITALTYPE.CritRate);
                dataInfo = ScriptLocalization.Get("descr/descr_crit").Split(new char[] { '@' });
                break;
            case STATBARTYPE.magicResist:
                value = h.hVals["MAGICRESIST"].adjustedBaseValue + h.ReturnValuesWithItems(VITALTYPE.MAGICRESIST);
                dataInfo = ScriptLocalization.Get("descr/descr_magicResist").Split(new char[] { '@' });
                break;
            case STATBARTYPE.durabArmor:
                value = h.hVals["DURABILITY"].adjustedBaseValue + h.ReturnValuesWithItems(VITALTYPE.DURABILITY);
                dataInfo = ScriptLocalization.Get("descr/descr_durability").Split(new char[] { '@' });
                break;
        }

        // Only HP, AT and SH are shown as plain numbers; the others get a percent sign, so a crit
        // of 12.5 reads "12.5%".
        if (barType == STATBARTYPE.sh || barType == STATBARTYPE.at || barType == STATBARTYPE.hp)
        {
            tMesh_value.text = value.ToString();
        }
        else
        {
            tMesh_value.text = value.ToString() + "%";
        }
    }
    #endregion

    #region----UNITY EVENTS-----
    private void Update()
    {
        // A hit tagged btn_stats clicks that bar. Hits tagged menuBtns or btn reset only this
        // instance's first sprite and clear the selection without calling Unselect, so no
        // RevertSkillDescription broadcast is sent. A miss or any other tag goes through
        // CheckForUnselect.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit h;
            if (Physics.Raycast(ray, out h, Mathf.Infinity))
            {
                if (h.collider.CompareTag("btn_stats"))
                {
                    StatBarScript item = h.collider.GetComponent<StatBarScript>();
                    item._Click();
                }
                else if (h.collider.CompareTag("menuBtns"))
                {
                    sprites[0].SetSprite("bar");
                    selectedBar = null;
                }
                else if (h.collider.CompareTag("btn"))
                {
                    sprites[0].SetSprite("bar");
                    selectedBar = null;
                }
                else
                {
                    CheckForUnselect();
                }
            }
            else
            {
                CheckForUnselect();
            }
        }
    }

    /// <summary>
    /// After the first bar's Update has handled a click, repeated calls for the same bar change
    /// nothing, because selectedBar already equals this. The skill-button cleanup also runs only
    /// once, since it nulls the selection.
    /// </summary>
    public void _Click()
    {
        if (selectedBar == null)
        {
            selectedBar = this;
            selectedBar.SelectUp();
        }
        else if (selectedBar != this)
        {
            selectedBar.Unselect();
            selectedBar = this;
            selectedBar.SelectUp();
        }

        if (ButtonSkill.selected_buttonSkill != null)
        {
            Hero_stats.Instance.CheckLockInfo(false, null);
            ButtonSkill.selected_buttonSkill.Unselect();
            ButtonSkill.selected_buttonSkill = null;
        }
    }
    #endregion

    #region -----USED FOR OUR PURPOSES-----

    /// <summary>
    /// Does nothing when no bar is selected.
    /// </summary>
    public static void CheckForUnselect()
    {
        if (selectedBar != null)
        {
            selectedBar.Unselect();
            selectedBar = null;
        }
    }

    public void Unselect()
    {
        sprites[0].SetSprite("bar");

        Messenger.Broadcast("RevertSkillDescription");
    }

    public void SelectUp()
    {
        sprites[0].SetSprite("barSelected");
        Hero_stats.Instance.ChangeTextTo(dataInfo);
    }
    #endregion
}
