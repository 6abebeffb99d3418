/*
 * Pickup for one of the current hero's skills, chosen by the idval index. A click first checks
 * inventory space. If the space is full, it shows a localized message. Otherwise it plays pickup
 * effects and flies the icon to the hero book, or in the alternative GUI to the matching skill
 * button. The skill is granted before the flight to the book and after the flight to the button.
 * After the flight, ObjDieEvent fires, which is wired to HeroBookBlink, and the object is
 * destroyed.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class block_spell : ParentObject {
    [SerializeField]
    private int idval;
    [SerializeField]
    private tk2dBaseSprite spr_border;
    [SerializeField]
    private tk2dBaseSprite spr_icon;
    [SerializeField]
    private ObjectAnimator anim;
    [SerializeField]
    private Transform _transform;
    [SerializeField]
    private GameObject objShadow;

    public override void InitialAction(string id = "")
    {
        ObjDieEvent += HeroGui.use.HeroBookBlink;
        // idval indexes the hero's skill id list, and the resulting id looks up the sprite name in
        // SkillData.
        spr_icon.SetSprite(SkillData.SkillDatas[DataController.CurrentData.current_hero.ReturnSkillIds()[idval]].skillID);
    }
    public override void ClickAction() {
        AddSpell(); 
    }

    private void AddSpell() {
        if (!ControllerSkills.Instance.CheckSpace(idval)){
            // The click handler stays subscribed on this path, so the click can be retried once
            // space frees up.
            Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText, new ShowTextArgs(
                I2.Loc.ScriptLocalization.Get("words/words_inventoryFull"),
                transform.position - new Vector3(-10, -70, 10), TEXTCOLORTYPE.silver, "EffectText"));
            return;
            }
        // Disabling the collider here and unsubscribing ClickAction below stop a second click from
        // running AddSpell during the flight.
        this.boxCollider.enabled = false;
        PoolManager.Pools["pool_fx"].Spawn("efx_pickItem", this.transform.position, Quaternion.identity);
        SoundManager.PlaySFX("scroll_take");
        anim.StopAnims();
        objShadow.SetActive(false);
        anim.ChangeLayerID("gui", -1);
        if (!GlobalController.Instance.isAlternativeGui){
            ControllerSkills.Instance.AddSkillItem(idval, 1);
            Go.to(_transform, 0.6f, new GoTweenConfig().vector3Prop("position", HeroGui.use.hero_book.position - new Vector3(0, 0, 5)).rotation(new Vector3(0, 0, 180), true).setEaseType(GoEaseType.SineIn).onComplete(AddSpellEnd));
            }
        else {
            // Button IDs are offset by one from idval, so the button whose ID minus one equals
            // idval is the target.
            Vector3 v = ControllerSkills.Instance.list_btnSkillsPC.Find((ButtonGameSkill _sk) => {return _sk.ReturnButtonID() - 1 == idval; }).transform.position;
            Go.to(_transform, 0.6f, new GoTweenConfig().vector3Prop("position", v - new Vector3(0,0,5)).rotation(new Vector3(0, 0, 180), true).setEaseType(GoEaseType.SineIn).onComplete( (AbstractGoTween _tw)=>{
                ControllerSkills.Instance.list_btnSkillsPC.Find( (ButtonGameSkill _sk) => { return _sk.ReturnButtonID() - 1 == idval; } ).BlinkIcon();
                ControllerSkills.Instance.AddSkillItem(idval, 1);
                AddSpellEnd(null);
            }));
        }
        // Runs alongside the flight: after 0.3s the icon shrinks during the flight's last 0.3s.
        Go.to(_transform, 0.3f, new GoTweenConfig().vector3Prop("localScale", new Vector3(0.2f, 0.2f, 0.2f)).setEaseType(GoEaseType.SineIn).setDelay(0.3f));

        ClickEvent -= ClickAction;
    }
    private void AddSpellEnd(AbstractGoTween t){
        ObjDieEvent.Invoke();
        Destroy(this.gameObject);
        }
    public override void ChangerLayer(int layerNum, int layerOrder)
    {
      
    }
}
