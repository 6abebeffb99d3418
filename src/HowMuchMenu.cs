/*
 * A quantity picker opened with a hashtable whose "button" entry is a ButtonGameItem. It shows
 * that item's picture and a counter that starts at 1. Messenger events step the counter down or
 * up, and the value is kept between 1 and the item's amount. The close event schedules the item's
 * use with the chosen count on ControllerItemsMenu, then leaves the menu. Listeners are added in
 * OnEnable and removed in OnDisable, so they only respond while the menu is enabled.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class HowMuchMenu : Menu_base 
{
    #region FIELDS
    [SerializeField] private tk2dTextMesh tmesh_val;
    [SerializeField] private tk2dBaseSprite spr;
    #endregion
    
    #region PRIVATE
    ButtonGameItem item;
    /// <summary>
    /// Only set here, not in INI, so an instance that is opened again keeps the count chosen last
    /// time.
    /// </summary>
    private int val = 1;
    #endregion
    
    #region UNITY_CALLS
    protected override void INI(Hashtable h)
    {
        base.INI(h);
        item = (ButtonGameItem)h["button"];
        tmesh_val.text = val.ToString();
        spr.SetSprite(item.item.picID);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        Messenger.AddListener("CloseMenu_HowMuch", CloseMenu_HowMuch);
        Messenger.AddListener("howmuchEvent_less", howmuchEvent_less);
        Messenger.AddListener("howmuchEvent_more", howmuchEvent_more);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger.RemoveListener("CloseMenu_HowMuch", CloseMenu_HowMuch);
        Messenger.RemoveListener("howmuchEvent_less", howmuchEvent_less);
        Messenger.RemoveListener("howmuchEvent_more", howmuchEvent_more);
    }
    #endregion

    #region ACTIONS

    private void CloseMenu_HowMuch()
    {
        Go.Wait(ControllerItemsMenu.Instance, 0.4f,(obj)=>{
            ControllerItemsMenu.Instance.StartCoroutine(ControllerItemsMenu.Instance.coItemUseAfterMerge(item, val));
        });
        
        Exit();
    }
    private void howmuchEvent_less()
    {
        val--;
        val = Mathf.Clamp(val, 1, item.amount);
        tmesh_val.text = val.ToString();
    }
    private void howmuchEvent_more()
    {
        val++;
        // Example: with amount 3 and val 3, a press makes val 4, and the clamp brings it back to
        // 3, so the text stays "3".
        val = Mathf.Clamp(val, 1, item.amount);
        tmesh_val.text = val.ToString();
    }
    #endregion
}
