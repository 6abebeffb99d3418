/*
 * Drives one skill button in the game GUI. INI binds the button to a SkillData and to the hero's
 * Skill component, shows its icon and count, and applies the locked look. A Messenger event keyed
 * by btnID selects the button, and the static selectedSkill makes that choice exclusive across
 * buttons. Selecting either broadcasts skill info or, in the alternative GUI, asks for the skill
 * to be used once checks pass. AddValue changes the charge count, reports it to ControllerSkills
 * and redraws through RenderEvent.
 */
#region Using Statements
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#endregion

public class ButtonGameSkill : MonoBehaviour {

    #region Callback

    public delegate void Callback();
    /// <summary>
    /// INI sets this to RenderGlyphs and AddValue invokes it, so INI must run before any AddValue
    /// call.
    /// </summary>
    public event Callback RenderEvent;

    #endregion

    #region Serialized property fields

    [SerializeField] private GameObject questionMarkObj;
    [SerializeField] private int btnID;
    [SerializeField] private tk2dSprite icon_sprite;
    [SerializeField] private GameObject obj_selecter;
    [SerializeField] public SKILLRES skillRes;
    [SerializeField] private tk2dBaseSprite icon_fade;
    [SerializeField] private GameObject obj_iconType;

    #endregion

    #region Private variables

    private tk2dTextMesh tMesh_value;
    /// <summary>
    /// Charge count shown on the button; at 0 the icon is darkened and CheckIfAllowed refuses use.
    /// </summary>
    public int value;
    public SkillData skillData;
    public Skill skill;
    /// <summary>
    /// Shared by every button, so choosing one button hides the selector of the previously chosen
    /// one.
    /// </summary>
    public static ButtonGameSkill selectedSkill;
    /// <summary>
    /// Set only by SetSkillsEnabled; until then hovering shows no description.
    /// </summary>
    private bool allowUsing;

    private float hoverTimer;
    private bool showDescriptionPc;

    #endregion

    #region Public methods

    public int ReturnButtonID()
    {
        return btnID;
    }

    #endregion

    #region Unused Unity methods

    private void Awake() { }

    #endregion

    #region Public methods

    public void SetSkillsEnabled()
    {
        allowUsing = true;
    }

    private void OnEnable()
    {
        // Each button listens on its own channel, e.g. btnID 2 listens on useEvent_skill2;
        // OnDisable removes the same name.
        Messenger.AddListener("useEvent_skill" + btnID, useEvent_skillChoose);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("useEvent_skill" + btnID, useEvent_skillChoose);
        if (obj_selecter != null)
        {
            obj_selecter.gameObject.SetActive(false);
        }
    }

    private void OnMouseUp()
    {
        if (!AdvanceSingleton<GlobalController>.Instance.isAlternativeGui)
        {
            return;
        }
    }

    private void OnMouseOver()
    {
        if (!AdvanceSingleton<GlobalController>.Instance.isAlternativeGui)
            return;

        if (!allowUsing)
            return;

        // The description is broadcast once per hover. After 0.3 s of accumulated hover time it
        // fires, and showDescriptionPc blocks repeats until OnMouseExit clears it. Time from a
        // hover that ended early is kept, since only the broadcast resets hoverTimer.
        if (!showDescriptionPc)
        {
            hoverTimer += Time.deltaTime;
            if (hoverTimer >= 0.3f)
            {
                Messenger.Broadcast<SkillData, Vector3>("event_renderSkillInfoPC", skillData, transform.position);
                showDescriptionPc = true;
                hoverTimer = 0f;
            }
        }
    }

    private IEnumerator OnMouseDown()
    {
        yield return 0;
    }

    private void OnMouseExit()
    {
        showDescriptionPc = false;
        Messenger.Broadcast("event_hidePCInfo");
    }

    public void INI(SkillData skillData)
    {
        this.skillData = skillData;
        // GetComponent with a string looks the component up by type name, so skillID must name the
        // Skill type on the hero; it also names the icon sprite.
        skill = ObjectHero.Instance.gameObject.GetComponent(skillData.skillID) as Skill;
        icon_sprite.SetSprite(skillData.skillID);
        // Replaces the serialized reference with the child named glyph_based, whose child named
        // value holds the count text.
        obj_iconType = transform.FindChild("glyph_based").gameObject;
        tMesh_value = obj_iconType.transform.FindChild("value").GetComponent<tk2dTextMesh>();
        RenderEvent = RenderGlyphs;
        RenderEvent();

        Open();
    }

    public void RenderGlyphs()
    {
        obj_iconType.SetActive(true);
        tMesh_value.text = value.ToString();

        // An empty button gets a 75% black overlay; any other value clears it.
        if (value == 0)
        {
            icon_fade.color = new Color(0f, 0f, 0f, 0.75f);
        }
        else
        {
            icon_fade.color = new Color(0f, 0f, 0f, 0f);
        }
    }

    public void BlinkIcon()
    {
        // Scales up 10% over 0.1 s and, with two ping-pong iterations, returns to its starting
        // size.
        Go.to(transform, 0.1f, new GoTweenConfig().scale(1.1f, false).setEaseType(GoEaseType.SineOut).setIterations(2, GoLoopType.PingPong), true);
    }

    public void Open()
    {
        // Locked skills hide the icon by alpha, show the question mark, and hide both the fade
        // overlay and the count display.
        if(skillData.isLocked)
        {
            icon_sprite.color = new Color(1f, 1f, 1f, 0f);
            questionMarkObj.SetActive(true);
            icon_fade.gameObject.SetActive(false);
            tMesh_value.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            icon_sprite.color = new Color(1f, 1f, 1f, 1f);
            questionMarkObj.SetActive(false);
            icon_fade.gameObject.SetActive(true);
            tMesh_value.transform.parent.gameObject.SetActive(true);
        }
    }

    #endregion

    #region Private methods
    
    private void useEvent_skillChoose()
    {
        // Example: A is selected and B's event fires, so A's selector hides, B becomes
        // selectedSkill and is selected. Firing the same button again re-runs SelectSkill.
        if (selectedSkill != null && selectedSkill != this)
        {
            selectedSkill.DeselectSkill();
            selectedSkill = this;
            SelectSkill();
        }
        else if (selectedSkill == null)
        {
            selectedSkill = this;
            SelectSkill();
        }
        else if (selectedSkill != null && selectedSkill == this)
        {
            SelectSkill();
        }
    }

    public void DeselectSkill()
    {
        if (obj_selecter != null)
        {
            obj_selecter.gameObject.SetActive(false);
        }
    }

    public void SelectSkill()
    {
        if (obj_selecter != null)
        {
            obj_selecter.gameObject.SetActive(true);
        }

        // The standard GUI only shows info along with the allowed flag. The alternative GUI uses
        // the skill at once if it is allowed and CanUseSpellsBlock is empty.
        if (!AdvanceSingleton<GlobalController>.Instance.isAlternativeGui)
        {
            bool b = CheckIfAllowed();
            Messenger.Broadcast<SkillData, bool>("event_renderSkillInfo", skillData, b);
        }
        else
        {
            bool b = CheckIfAllowed();

            if (b)
            {
                if (ControllerSkills.Instance.CanUseSpellsBlock.Count > 0) return;
                Messenger.Broadcast("event_hidePCInfo");
                Messenger.Broadcast<ButtonGameSkill>("event_useSkillCertain", this);
            }
            else
            {
                return;
            }
        }
    }

    private bool CheckIfAllowed()
    {
        // Silence blocks use and shows a localized bubble over the hero before the count is
        // checked.
        if(ObjectHero.Instance.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.Silence))
        {
            ObjectHero.Instance.MakeDialogBuble(I2.Loc.ScriptLocalization.Get("Effects/eff_silence", false));
            return false;
        }

        if (value == 0)
            return false;
        return true;
    }

    public void AddValue(int val)
    {
        // Only decreases can be intercepted. With InkFlask, a 25% roll plays the spell animation
        // instead of spending, and a non-null ManaFresh modifier cancels the decrease. In both
        // cases value, ControllerSkills and the display stay unchanged.
        if (val < 0)
        {
            if (ObjectHero.Instance.ObjectData.EffectStatusList.Contains(MODIFIERTYPE.InkFlask))
                if (UnityEngine.Random.value <= 0.25f)
                {
                    AddSpellInside();
                    return;
                }

            Modifier mod = ObjectHero.Instance.ReturnModifier(MODIFIERTYPE.ManaFresh);
            if (mod != null)
                return;
        }

        value += val;
        ControllerSkills.Instance.ChangeAmount(val);
        RenderEvent();
    }
    private void AddSpellInside()
    {
        // Spawns a spell block 250 units above the hero book, showing this skill's icon.
        GameObject _obj = Instantiate(Resources.Load("dummyBlockSpell"), HeroGui.use.hero_book.position + new Vector3(0f, 250f, 0f), Quaternion.identity) as GameObject;

        Transform _tr = _obj.transform;
        _tr.localScale = new Vector3(1f, 1f, 1f);

        _obj.GetComponent<tk2dBaseSprite>().renderer.sortingOrder = 4;

        tk2dBaseSprite _sp = _tr.FindChild("sp").GetComponent<tk2dBaseSprite>();
        _sp.color = new Color(1f, 1f, 1f, 1f);
        _sp.SetSprite(AdvanceSingleton<GlobalController>.Instance.sprDatas["icons"], skillData.skillID);
        _sp.renderer.sortingLayerName = "gui";
        _sp.renderer.sortingOrder = 3;

        // Moves down 250 units relative to its start, back to the book, while its scale shrinks
        // from 1 by 0.8 to 0.2 over 0.3 s. The scale tween's completion destroys the block and
        // blinks the book.
        Go.to(_tr, 0.3f, new GoTweenConfig().vector3Prop("position", new Vector3(0f, -250f, 0f), true).setEaseType(GoEaseType.SineOut), true);
        Go.to(_tr, 0.3f, new GoTweenConfig().scale(-0.8f, true).setEaseType(GoEaseType.SineOut).onComplete((BurnObj) =>
        {
            DestroyObject(_obj);
            HeroGui.use.HeroBookBlink();
        }), true);
    }
    #endregion
}
