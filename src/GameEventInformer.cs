/*
 * Shows a modal card for one item. CoEnable takes the item's GameObject and an ID from the
 * hashtable, fills the name and body text from the item's IconDescription, and fades the backdrop,
 * text and icon in over 0.3 s while the item pops up to 1.4 scale. The coUpdate coroutine then
 * waits for a left click and fades and shrinks everything out. It notifies GameController after
 * 0.4 s and, after 0.5 s, destroys the item and returns this informer to the "Menus" pool.
 */
using UnityEngine;
using System;
using System.Collections;
using PathologicalGames;

public class GameEventInformer : StartMenuHandler {
    [SerializeField]
    tk2dBaseSprite spr_bg;
    [SerializeField]
    tk2dTextMesh tMesh_name;
    [SerializeField]
    tk2dTextMesh tMesh_descr;
    
    IconDescription itemIcon;
    [SerializeField]
    Color[] colors = new Color[2];
    public override void CoEnable (Hashtable hash)
    {
        colors[0] = new Color(1.0f, 0.61960787f, 0.61960787f, 0.0f);
        colors[1] = new Color(1.0f, 0.8039216f, 0.0f, 0.0f);

        // Every visual starts fully transparent so the later tweens fade from alpha 0. This runs
        // before the null check, so the card stays invisible when no item is given.
        spr_bg.color = new Color(0, 0, 0, 0);
        tMesh_name.color = new Color(0, 0, 0, 0);
        tMesh_name.color2 = new Color(0, 0, 0, 0);
        tMesh_descr.color = new Color(1, 1, 1, 0);

        GameObject obj_item = hash["item"] as GameObject;
        string itemID = hash["itemID"] as string;

        // Without an item the method returns here, so no tweens run and coUpdate is never started.
        if (obj_item == null) return;

        itemIcon = obj_item.GetComponent<IconDescription>();

        // Lifts the item 120 units and zeroes its scale, so the BackOut tween below grows it from
        // nothing to 1.4 with a slight overshoot.
        obj_item.transform.position += new Vector3(0, 120, 0);

        DescriptionArgs descr = itemIcon.GetDescribableItem();
        obj_item.transform.localScale = new Vector3(0, 0, 0);

        string[] descr_array = descr.item.iGetDescription(HEXCOLORBASE.dark);

        if (descr.cols != null) {
            colors = new Color[2]{descr.cols[0], descr.cols[1]};
        }

        string descrPart = descr_array[1];

        // Blessing descriptions carry an "@val0" placeholder, filled with the sum of the hero's
        // blessing list. For example, HPBLESSING of 5 and 10 gives "15", and an empty list gives
        // "0".
        if (itemID == "descr_blessingHP") {
            float HPvalueTotal = 0.0f;
            for (int i = 0; i < DataController.CurrentData.current_hero.HPBLESSING.Count; i++) {
                HPvalueTotal += DataController.CurrentData.current_hero.HPBLESSING[i];
            }
            descrPart = descr_array[1].Replace("@val0", HPvalueTotal.ToString());
        }
        else if (itemID == "descr_blessingAT") {
            float ATvalueTotal = 0.0f;
            for (int i = 0; i < DataController.CurrentData.current_hero.ATBLESSING.Count; i++) {
                ATvalueTotal += DataController.CurrentData.current_hero.ATBLESSING[i];
            }
            descrPart = descr_array[1].Replace("@val0", ATvalueTotal.ToString());
        }

        tMesh_name.text = descr_array[0];
        // maxChars is set to each text's length so the whole string is displayed.
        tMesh_name.maxChars = tMesh_name.text.Length;
        tMesh_descr.text = descrPart;
        tMesh_descr.maxChars = tMesh_descr.text.Length;

        tMesh_name.color = new Color(0, 0, 0, 0);
        tMesh_name.color2 = new Color(0, 0, 0, 0);

        itemIcon.spr_icon.color = new Color(1, 1, 1, 0);

        if (itemIcon.spr_border != null) {
            itemIcon.spr_border.color = new Color(1, 1, 1, 0);
        }


        Go.to(spr_bg, 0.3f, new GoTweenConfig().colorProp("color", new Color(0,0,0, 0.6f)).setEaseType(GoEaseType.Linear));

        // Only the RGB of each chosen color is kept, and alpha is forced to 1, whatever alpha cols
        // carried.
        Go.to(tMesh_name, 0.3f, new GoTweenConfig().colorProp("color", new  Color(colors[0].r,colors[0].g,colors[0].b, 1)).setEaseType(GoEaseType.Linear));
        Go.to(tMesh_name, 0.3f, new GoTweenConfig().colorProp("color2", new Color(colors[1].r,colors[1].g,colors[1].b, 1)).setEaseType(GoEaseType.Linear));
        Go.to(tMesh_descr, 0.3f, new GoTweenConfig().colorProp("color", new  Color(1,1,1, 1)).setEaseType(GoEaseType.Linear));


        Go.to(obj_item.transform, 0.3f, new GoTweenConfig().scale(1.4f).setEaseType(GoEaseType.BackOut));
        Go.to(itemIcon.spr_icon, 0.3f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 1)).setEaseType(GoEaseType.Linear));
        
        if (itemIcon.spr_border != null) {
            Go.to(itemIcon.spr_border, 0.3f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 1)).setEaseType(GoEaseType.Linear));
        }
        StartCoroutine(coUpdate ());
    }

    IEnumerator coUpdate () {
        // Clicks during the first 0.5 s are ignored, which outlasts the 0.3 s opening tweens;
        // after that the button is polled once per frame.
        yield return new WaitForSeconds(0.5f);
        while (true) {
            if (Input.GetMouseButtonDown(0)) {
                break;
            }
            yield return 0;
        }

        Go.to(spr_bg, 0.3f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0)).setEaseType(GoEaseType.Linear));

        // The trailing true makes these targets relative, so each tween lowers the current alpha
        // by 1 instead of moving to a fixed color.
        Go.to(tMesh_name, 0.3f, new GoTweenConfig().colorProp("color", new  Color(0,0,0,-1), true).setEaseType(GoEaseType.Linear));
        Go.to(tMesh_name, 0.3f, new GoTweenConfig().colorProp("color2", new Color(0,0,0, -1), true).setEaseType(GoEaseType.Linear));
        Go.to(tMesh_descr, 0.3f, new GoTweenConfig().colorProp("color", new  Color(1,1,1, 0)).setEaseType(GoEaseType.Linear));



        Go.to(itemIcon.transform, 0.3f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));
        Go.to(itemIcon.spr_icon, 0.3f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 0)).setEaseType(GoEaseType.Linear));

        if (itemIcon.spr_border != null) {
            Go.to(itemIcon.spr_border, 0.3f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 0)).setEaseType(GoEaseType.Linear));
        }
        
        // The callback fires at 0.4 s, after the 0.3 s fade-out, and cleanup follows at 0.5 s, so
        // the item still exists when GameController is told.
        Go.Wait(GameController.Instance, 0.4f, obj => {
            GameController.Instance.GameEventInformerCallBack();
        });
        Go.Wait(this, 0.5f, obj => {
            DestroyObjs();
        });

    }

    void DestroyObjs() {
        // The item handed in is destroyed, while the informer itself goes back to the pool for
        // reuse.
        Destroy(itemIcon.gameObject);
        PoolManager.Pools["Menus"].Despawn(transform);

    }
}
