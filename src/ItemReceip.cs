/*
 * A recipe item slot. On enable it loads item data by itemID when none is assigned and shows the
 * icon with an "x" amount. It hides both behind a placeholder until the entry keyed by receipID in
 * RawGameItem.allItems is marked found. Clicking the slot stores it in the static
 * craftItemSelected, asks MenuCraft to render it and plays a short scale pulse on the icon.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class ItemReceip : MonoBehaviour 
{
    #region STATIC
    /// <summary>
    /// Shared by every ItemReceip, so it holds whichever slot was clicked last.
    /// </summary>
    public static ItemReceip craftItemSelected;
    #endregion
    #region FIELDS
    #region SPRITES
    [SerializeField] private tk2dBaseSprite spr_icon;
    #endregion
    #region DATA
    public ItemData data;
    [SerializeField] private string itemID = string.Empty;
    [SerializeField] private string receipID = string.Empty;
    #endregion
    #region COLLIDERS
    [SerializeField] private BoxCollider _collider;
    #endregion
    #region TEXTMESHES

    [SerializeField] private tk2dTextMesh tMesh_amount;
    #endregion

    #region GAMEOBJECTS

    [SerializeField] private GameObject obj_unknown;

    #endregion

    #region PRIMITIVES
    [SerializeField] public int amount = 1;
    #endregion
    #region DELEGATES
    public Action clickSlotAction;
    #endregion
    #region GO_TWEEN
    GoTween GoTweenItem;
    #endregion
    #endregion
    #region UNITY_CALLS
    void OnEnable()
    {
        if (data == null)
        {
            data = GlobalController.Instance.ReturnNewItem(itemID);
        }

        spr_icon.SetSprite(data.picID);
        tMesh_amount.text = "x" + amount.ToString();

        // With isPax set, the shared entry is marked found before it is read, so the slot always
        // shows its icon and amount.
        if (GlobalController.Instance.isPax)
        {
            RawGameItem.allItems[receipID].itemFound = true;
        }

        data.isRecipeFound = RawGameItem.allItems[receipID].itemFound;

        if (data.isRecipeFound == false)
        {
            spr_icon.gameObject.SetActive(false);
            tMesh_amount.gameObject.SetActive(false);
            obj_unknown.SetActive(true);
        }
        else
        {
            obj_unknown.SetActive(false);
            spr_icon.gameObject.SetActive(true);
            tMesh_amount.gameObject.SetActive(true);
        }

        // Reassigned on each enable, so anything invoking clickSlotAction reaches
        // ClickSlotReceipt.
        clickSlotAction = ClickSlotReceipt;
    }
    #endregion

    #region ACTIONS
    public void ClickSlotReceipt()
    {
        craftItemSelected = this;
        MenuCraft.Instance.RenderSlot(craftItemSelected);
        craftItemSelected.ShakeItem();
    }

    public void ShakeItem()
    {
        // Completing the running pulse first puts the icon at its end state, so quick repeated
        // clicks do not stack scale tweens. Each pulse scales to 1.1 and back, 0.1 s each way.
        if(GoTweenItem!=null)
        {
            GoTweenItem.complete();
        }
        GoTweenItem = Go.to(spr_icon.transform, 0.1f, new GoTweenConfig()
                .scale(1.1f).setIterations(2, GoLoopType.PingPong), true);
    }
    #endregion
}
