/*
 * A prison tile holds a hero behind gates. ClickAction decides whether a click does anything: it
 * is Click only while the prison is closed and the tile is active, and a no-op otherwise. Awake
 * sets the first state from the saved flag, and InitializeBlock refines it using isActivated. A
 * click frees the hero only if mBlock is active. Freeing fades out the hero, makes that hero
 * playable, plays a story dialog and then opens the NewHero menu. When mBlock is inactive, the
 * locked dialog plays instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using System;


public class MapBlockPrison : MapBlock
{

    [SerializeField]
    GameObject obj_hero;

    [SerializeField]
    GameObject obj_gates;

    [SerializeField]
    string HeroId;

    bool isPortalOpened;

    [SerializeField]
    Animator anim_hero;

    [SerializeField]
    MapBlock mBlock;

    [SerializeField]
    List<SpriteRenderer> heroList = new List<SpriteRenderer>();

    Action ClickAction = () => { };

    [SerializeField]
    string DialogID = "Dialogs/dialog_prisonLocked";
    protected override void Awake()
    {
        base.Awake();
        // The block data's isPortalOpened flag records whether this prison has been opened.
        if (_mapBlockData.isPortalOpened)
        {
            ClickAction = () => { };

            obj_hero.SetActive(false);
            obj_gates.SetActive(false);


        }
        else
        {
            ClickAction = Click;
            obj_hero.SetActive(true);
            obj_gates.SetActive(true);

            for (int i = 0; i < heroList.Count; i++)
            {
                // The hero sprites are dimmed to half brightness at full alpha, which is the
                // locked look.
                heroList[i].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            }
        }

    }
    void Update()
    {

        if (Input.GetMouseButtonDown(0)) // if left button pressed...
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                GameObject obj = hit.collider.gameObject;

                if (obj == gameObject)
                {
                    ClickAction();
                }
            }
        }
    }

    void Click()
    {
        if (!isPortalOpened)
        {
            CheckOpening();
            return;

        }
    }


    void CheckOpening()
    {
        // An active mBlock is the only condition for opening the prison.
        if (mBlock.gameObject.activeSelf)
        {
            obj_gates.SetActive(false);
            for (int i = 0; i < heroList.Count; i++)
            {

                // The fade takes 0.30 s, and the wait below hides the hero at 0.31 s, just after
                // the fade ends.
                Go.to(heroList[i], 0.30f, new GoTweenConfig().colorProp("color", new Color(0.5f, 0.5f, 0.5f, 0.0f), false).setEaseType(GoEaseType.SineOut), true);

            }

            Go.Wait(this, 0.31f, obj =>
            {
                obj_hero.SetActive(false);
            }
            );
            // If no HeroSpec has this HeroId, Find returns null and this line throws
            // NullReferenceException.
            HeroSpec.heroSpecs.Find(sp => sp.heroID == HeroId).isAvailableToPlay = true;
            HeroSpec.Save();

            // Clicks become no-ops from here on, so the prison cannot be opened twice.
            ClickAction = () => {};


            // The value starts at 3, stays 3 for undead, and is 1 for forest and desert. It is
            // passed to ActivateStoryDialog, whose callback opens the NewHero menu.
            int spectmb = 3;
            switch (MapEvents.Instance.worldType)
            {
                case WORLDTYPE.undead:
                    spectmb = 3;
                    break;
                    case WORLDTYPE.forest:
                    spectmb = 1;
                    break;
                    case WORLDTYPE.desert:
                    spectmb = 1;
                    break;
            }
            MapEvents.Instance.ActivateStoryDialog(spectmb, () =>
            {
                Hashtable param = new Hashtable(); 
                param.Add("heroID", HeroId);
                AdvanceSingleton<GlobalController>.Instance.AddMenu("NewHero", param, false, "Menus");

            }
            );
            isPortalOpened = true;
            SaveBlockData();
        }

        else
        {
            // The locked dialog appears 200 units above the hero and plays "spell" on anim_hero.
            MapEvents.Instance.ShowDialog(DialogID, 2.0f, obj_hero.transform.position + new Vector3(-10, 200, -10), anim_hero, "spell");
        }
    }
    protected override void initializeAfterLoad()
    {
        base.initializeAfterLoad();
        isPortalOpened = _mapBlockData.isPortalOpened;
        if (_mapBlockData.isPortalOpened)
        {
            RenderOpenedPrison();

        }
    }

    /// <summary>
    /// only for prison、
    /// </summary>
    public override void InitializeBlock()
    {
        // When a prison is neither opened nor activated, it stays hidden and ignores clicks.
        if (_mapBlockData.isPortalOpened)
        {
            ClickAction = () => { };

            obj_hero.SetActive(false);
            obj_gates.SetActive(false);


        }
        else if (_mapBlockData.isActivated)
        {
            ClickAction = Click;
            obj_hero.SetActive(true);
            obj_gates.SetActive(true);
            // RenderWizard runs 0.3 s later, and it shows the dialog_prison message 0.5 s after
            // that.
            Go.Wait(this, 0.3f, obj =>
            {
                RenderWizard();
            }
            );

        }
        else
        {
            ClickAction = () => { };

            obj_hero.SetActive(false);
            obj_gates.SetActive(false);
        }
    }

    public void RenderWizard()
    {
        if (_mapBlockData.isPortalOpened)
        {
            obj_hero.SetActive(false);
            obj_gates.SetActive(false);
        }
        else
        {
            obj_hero.SetActive(true);
            obj_gates.SetActive(true);
            for (int i = 0; i < heroList.Count; i++)
            {

                // This reverses the fade in CheckOpening, bringing the hero sprites back to grey
                // at full alpha.
                Go.to(heroList[i], 0.30f, new GoTweenConfig().colorProp("color", new Color(0.5f, 0.5f, 0.5f, 1.0f), false).setEaseType(GoEaseType.SineOut), true);

            }
            Go.Wait(this, 0.5f, obj =>
            {
                MapEvents.Instance.ShowDialog("Dialogs/dialog_prison", 2.0f, obj_hero.transform.position + new Vector3(-10, 200, -10), anim_hero, "spell");
            }
            );
        }
    }

    void RenderOpenedPrison()
    {
        obj_hero.SetActive(false);
        obj_gates.SetActive(false);
    }
    public override void SaveBlockData()
    {
        // This writes true whatever isPortalOpened holds, and within this class it is called only
        // after the prison opens.
        _mapBlockData.isPortalOpened = true;

    }

}
