/*
 * Drives a pop-up icon for a describable item. INI fills the icon and hides it at zero scale, and
 * PopUp and UnPopUp tween it in and out. When tapping is allowed, a click on the icon opens the
 * LightInformer menu with a fresh copy of the icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

public class IconDescription : MonoBehaviour {
    [SerializeField]
    bool allowTaping = false;
    public tk2dBaseSprite spr_icon;
    public tk2dBaseSprite spr_border;
    [SerializeField]
    DescriptionArgs args;
    public string ID;

    [SerializeField]
    List<tk2dBaseSprite> sprList = new List<tk2dBaseSprite>();


    public DescriptionArgs GetDescribableItem() {
        return args;
    }

    public void INI(IDescribable item, Color[] cols, string sprID,string ID = "",bool allowTaping = false) {
        spr_icon.SetSprite(sprID);
        args = new DescriptionArgs(item, cols);
        this.ID = ID;
        this.allowTaping = allowTaping;
        // Zero scale keeps the icon invisible until PopUp grows it to 0.75.
        transform.localScale = new Vector3(0, 0, 0);
    }

    public void SetOrder(int layer, int order) {
        // Only sprites listed in sprList change; spr_icon and spr_border change only if they are
        // also in that list.
        for (int i = 0; i < sprList.Count; i++) {
            sprList[i].SortingOrder = order;
            sprList[i].renderer.sortingLayerID = layer;
        }
    }

    public void PopUp() {
        Go.to(transform, 0.4f, new GoTweenConfig().scale(0.75f).setEaseType(GoEaseType.BackOut));
    }
    public void UnPopUp() {
        Go.to(transform, 0.2f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));
        // Destruction waits 0.35 s, longer than the 0.2 s shrink, so the object is removed only
        // after it has fully shrunk.
        Go.Wait(this, 0.35f, obj => { GameObject.Destroy(gameObject); });
    }

    private void Update() {
        if(allowTaping) if(Input.GetMouseButtonDown(0)) {
                Ray vRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit T;
                if(Physics.Raycast(vRay, out T)) {
                    if(T.collider.gameObject == gameObject) {
                        // ID must match a registered DungeonEventData name; otherwise ReturnItem
                        // gives null and reading desc.colors throws.
                        DungeonEventData desc = DungeonEventData.ReturnItem(ID);
                        Hashtable table = new Hashtable();
                        var _raw = (GameObject.Instantiate(Resources.Load("EventIcon"), new Vector3(0f, 60f), Quaternion.identity) as GameObject);
                        // The copy keeps allowTaping at its default of false, so tapping it inside
                        // the menu opens nothing further.
                        _raw.GetComponent<IconDescription>().INI(desc, desc.colors, desc.spriteID);
                        table.Add("item", _raw);
                        table.Add("itemID", ID);
                        AdvanceSingleton<GlobalController>.Instance.AddMenu("LightInformer", table);
                    }
                }
            }
    }

}
