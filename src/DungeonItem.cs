/*
 * A clickable item pickup in the dungeon. A click asks GlobalController for a new item for this id
 * and asks the items menu for a free slot. If there is no slot, nothing changes. Otherwise the
 * pickup flies and shrinks toward the hero bag and then fades. After that the item goes into the
 * slot, ObjDieEvent fires and the object is destroyed.
 */
using UnityEngine;
using PathologicalGames;

public class DungeonItem : ParentObject
{
    [SerializeField]private Transform _transform;
    [SerializeField]private GameObject objShadow;
    [SerializeField]private ObjectAnimator anim;
    ItemData _itemRes;
    ButtonGameItem slot; 

    /// <summary>
    /// A serialized non-empty id is kept. InitialAction fills it only while it is still empty.
    /// </summary>
    [SerializeField]private string id=string.Empty;

    public override void ClickAction()
    {
        this.SendItemInBag();
    }
    public override void InitialAction(string id)
    {
        if(id!=string.Empty && this.id==string.Empty)
        {
            this.id = id;
        }
        // Hooks the bag blink to this pickup's death, and does so again on each call.
        ObjDieEvent+= HeroGui.use.BagBlink;
    }
    void SendItemInBag()
    {
        _itemRes = (AdvanceSingleton<GlobalController>.Instance.ReturnNewItem(id));
        slot = ControllerItemsMenu.Instance.checkPossiblePlaceForItem(_itemRes);
        if(slot == null)
        {
            return;
        }
        anim.StopAnims();
        objShadow.SetActive(false);

        SoundManager.PlaySFX("sfx_grabItem(4)");
        PoolManager.Pools["pool_fx"].Spawn("efx_pickItem", this.transform.position, Quaternion.identity);
        anim.ChangeLayerID("gui",-1);
        // A 0.6 s flight to the bag position, shifted 5 units down on z, with a relative 180°
        // spin. The scale tween starts at 0.3 s and lasts 0.3 s, so both tweens end together.
        Go.to(_transform, 0.6f, new GoTweenConfig()
            .vector3Prop("position", HeroGui.use.hero_bag.position - new Vector3(0f, 0f, 5f))
            .rotation(new Vector3(0, 0, 180), true)
            .setEaseType(GoEaseType.SineIn)
            .onComplete(this.CompleteMove));
        Go.to(_transform, 0.3f, new GoTweenConfig()
            .vector3Prop("localScale", new Vector3(0.2f, 0.2f, 0.2f))
            .setEaseType(GoEaseType.SineIn)
            .setDelay(0.3f));
        // Unhooking the click stops a second click during the flight from starting another pickup.
        ClickEvent -= this.ClickAction;

    }
    private void CompleteMove(AbstractGoTween t)
    {
        // A relative colour tween that lowers alpha by 1 over 0.1 s, fading the sprite out.
        Go.to(_transform.GetComponent<tk2dBaseSprite>(), 0.1f, new GoTweenConfig()
            .colorProp("color", new Color(0, 0, 0, -1), true)
            .setEaseType(GoEaseType.QuadOut)
            .onComplete(this.CompleteMoveEnd));
    }
    void CompleteMoveEnd(AbstractGoTween t)
    {
        if (this.slot != null)
        {
            slot.AddItem(_itemRes, 1); 
        }
        // ObjDieEvent fires after the item is added and before the object is destroyed.
        ObjDieEvent();
        GameObject.Destroy(this.gameObject);
    }
}
