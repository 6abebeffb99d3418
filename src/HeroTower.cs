/*
 * Runs one hero tower on the hero-choice menu. INI looks up the hero spec by id and spawns the
 * hero prefab with HeroDummy and SkillHandler components. It also shows the hero's shield and
 * renders the tower as active or dimmed. Afterwards, FadeTower and MakeActiveTower tween between
 * the dimmed, shrunk look and the full-size look, and update the menu's choose button and
 * not-allowed panel. SetTowerDown and SetTowerUp move a tower 175 units down and back while they
 * set the menu's selection and swipe flags.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
  

public class HeroTower : MonoBehaviour
{

    public Transform parent_heroPlace;


    [SerializeField]
    tk2dBaseSprite sprite_shield;
    [SerializeField]
    tk2dBaseSprite sprite_tower;
    /// <summary>
    /// Shared by all towers. Each INI call appends this tower, and nothing in this class removes
    /// entries.
    /// </summary>
    public static  List<HeroTower> heroTowerList = new List<HeroTower>();
    public GameObject heroObj;
    public HeroSpec hero;
    HeroDummy heroDummy;
    string _id;
    void OnEnable() {
        // Re-resolves the spec from the stored id. Before INI sets _id, this searches for a null
        // heroID.
        hero = HeroSpec.heroSpecs.Find(id => id.heroID == _id);
    }
    void OnDisable() {
    }

	/// <summary>
	/// If no spec matches id, hero is null and loading its resource throws.
	/// </summary>
	public void INI (string id,bool isActive=false)
    {
        _id = id;
        hero = HeroSpec.heroSpecs.Find(_id => _id.heroID == id);
       
      
        heroObj = Instantiate(Resources.Load(hero.loadResourceID),parent_heroPlace.position, Quaternion.identity) as GameObject;
        // When the spawned object is active, adding HeroDummy runs its OnEnable. The newest
        // tower's dummy then becomes HeroDummy.Instance.
        heroObj.AddComponent<HeroDummy>().INI(id);
        heroObj.AddComponent<SkillHandler>().ManualINI(hero.ReturnSkillIds().ToList());
        heroDummy = heroObj.GetComponent<HeroDummy>();

        heroTowerList.Add(this);

        heroObj.transform.parent = parent_heroPlace;

        sprite_shield.SetSprite("shield_" + hero.heroID);
        // Must follow the heroDummy assignment, because RenderTower also shades the dummy.
        RenderTower(isActive);
	}

    /// <summary>
    /// Sets the look at once. Inactive towers are 0.65 scale and 0.35 grey; active towers are full
    /// scale and white.
    /// </summary>
    void RenderTower(bool isActive) {

        if (!isActive)
        {
            transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);

            sprite_tower.color = new Color(0.35f, 0.35f, 0.35f, 1);
            sprite_shield.color = new Color(0.35f, 0.35f, 0.35f, 1);



        }
        else {
            transform.localScale = new Vector3(1f, 1f,1f);
            sprite_tower.color = new Color(1, 1, 1, 1);
            sprite_shield.color = new Color(1, 1, 1, 1);
        }


        heroDummy.RenderDummy(isActive);
    
    }

    public void FadeTower() {

        Go.to(sprite_tower.GetComponent<tk2dBaseSprite>(), 0.2f, new GoTweenConfig().setEaseType(GoEaseType.QuadIn).colorProp("color", new Color(0.35f, 0.35f, 0.35f, 1), false));
        Go.to(sprite_shield.GetComponent<tk2dBaseSprite>(), 0.2f, new GoTweenConfig().setEaseType(GoEaseType.QuadIn).colorProp("color", new Color(0.35f, 0.35f, 0.35f, 1), false));

        heroDummy.FadeHero();

        Go.to(transform, 0.2f, new GoTweenConfig().setEaseType(GoEaseType.SineOut).scale(new Vector3(0.65f, 0.65f, 0.65f), false));
        // Pushes the tower 1 unit back in z, and MakeActiveTower pulls it 1 unit forward. Calls
        // must alternate: two fades in a row leave it at +2.
        transform.position += new Vector3(0, 0, 1);
       

    }

    public void MakeActiveTower() {

        Go.to(sprite_tower.GetComponent<tk2dBaseSprite>(), 0.2f, new GoTweenConfig().setEaseType(GoEaseType.QuadIn).colorProp("color", new Color(1, 1,1, 1), false));
        Go.to(sprite_shield.GetComponent<tk2dBaseSprite>(), 0.2f, new GoTweenConfig().setEaseType(GoEaseType.QuadIn).colorProp("color", new Color(1, 1, 1, 1), false));
        heroDummy.UnFadeHero();
        Go.to(transform, 0.2f, new GoTweenConfig().setEaseType(GoEaseType.SineOut).scale(new Vector3(1, 1, 1), false));
        transform.position -= new Vector3(0, 0, 1);

        // With this global flag set, the shared spec is marked playable, and that change stays on
        // the spec object.
        if (AdvanceSingleton<GlobalController>.Instance.isPax)
        {
            hero.isAvailableToPlay = true;
        }

        if (!hero.isAvailableToPlay)
        {
            // Shows the hero's localized requirement text in grey, disables choosing, and grows
            // the not-allowed panel's y scale to 1.
            Controller_menuChooseHero.Instance.tmesh_notAvailable.text = I2.Loc.ScriptLocalization.Get("descr/" + hero.heroID + "_req").ReturnStringColored(HEXCOLORBASE.grey);
            Controller_menuChooseHero.Instance.chooseButtonDeactivateMethod(null);
            Go.to(Controller_menuChooseHero.Instance.ObjNotAllowed, 0.3f, new GoTweenConfig()
            .scale(new Vector3(1f, 1, 1f), false).setEaseType(GoEaseType.BackOut));
        }
        else {
            // Enables proceeding and hides the panel by scaling its y to 0.
            Controller_menuChooseHero.Instance.ProceedButtonActivateMethod(null);
            Go.to(Controller_menuChooseHero.Instance.ObjNotAllowed, 0.3f, new GoTweenConfig()
                   .scale(new Vector3(1, 0f, 1), false).setEaseType(GoEaseType.BackIn));
        
        }
        
        

    }

    public void SetTowerDown() {
        Controller_menuChooseHero.Instance.heroIsSelected = true;
        // The position tween is relative, so the tower moves 175 down from wherever it is.
        // SetTowerUp moves it up by the same amount.
        Go.to(transform,0.3f, new GoTweenConfig().setEaseType(GoEaseType.BackOut).vector3Prop("position", new Vector3(0, -175, 0), true));

        Go.to(transform, 0.2f, new GoTweenConfig().setEaseType(GoEaseType.QuintOut).vector3Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f), false));

        Go.Wait(this, 0.2f, obj =>
        {
           heroDummy.animation_hero.SetTrigger("spell");

           });

        // Reads an ObjectHero component from the spawned hero object, which INI does not add.
        heroObj.GetComponent<ObjectHero>().PlayRandomSound("Greeting1");
    }

    public void SetTowerUp()
    {

        Controller_menuChooseHero.Instance.globalAllowHeroSwipe = false;


        Go.to(transform, 0.2f, new GoTweenConfig().setEaseType(GoEaseType.QuadIn).vector3Prop("position", new Vector3(0, 175, 0), true));
        Go.to(transform, 0.2f, new GoTweenConfig().setEaseType(GoEaseType.BackIn).vector3Prop("localScale", new Vector3(1f, 1f, 1f), false));

        // Swiping is blocked until 0.3 s, after both 0.2 s tweens have finished.
        Invoke("AllowToMoveTowers", 0.3f);
    }

    void AllowToMoveTowers() {
        Controller_menuChooseHero.Instance.globalAllowHeroSwipe = true;
        Controller_menuChooseHero.Instance.heroIsSelected = false;
     
    }




}
