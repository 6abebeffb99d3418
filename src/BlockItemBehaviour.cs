/*
 * An item standing on a dungeon block is loaded, popped in, picked up on click and then removed.
 * GetItem loads the item's data and sets both sprites to zero scale, so it must run before
 * InitialAction. InitialAction grows the sprites back in, starts a floating bob, registers the
 * item with its parent block and the game controller, and hooks the click handler. A click then
 * runs TryToTakeItem once, which sorts by item type: bag-bound items fly to the hero bag and
 * destroy themselves, and instant items play an effect before being destroyed.
 */
using UnityEngine;

public class BlockItemBehaviour : ParentObject, Icontainable
{	
	[SerializeField] private  tk2dSprite sprite;
    [SerializeField] private tk2dBaseSprite sprite_shadow;

    [SerializeField] private ItemData itemLoot;

    /// <summary>
    /// Holds the latest wait or motion tween on the sprite, so later steps can pause it before
    /// starting a new one.
    /// </summary>
    private GoTween itemTween;
    /// <summary>
    /// Set once a bag slot accepts the item, so any later call to SendItemInBag returns early.
    /// </summary>
    private bool isTaken;

    public ObjectCallBack ItemClickEvent = delegate { };
    public ObjectCallBack ItemTakenEvent = delegate { };

    public void GetItem(string itemID)
    {
        itemLoot = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem(itemID);
        sprite_shadow.transform.localScale = new Vector3(0f, 0f, 0f);
        sprite.transform.localScale = new Vector3(0f, 0f, 0f);
        sprite.SetSprite(itemLoot.picID, COLLECTIONLINKS.Dungeon);
    }

    public override void InitialAction(string id = "")
    {
        Go.to(sprite_shadow.transform, 1f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
        Go.to(sprite.transform, 0.3f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.ExpoIn));

        // The bob starts after 0.51 s, just after the 0.3 s pop-in ends. It moves 30 units up
        // relative to the start and ping-pongs without end (-1 iterations).
        itemTween = Go.Wait(this, 0.51f, obj =>
        {
            Go.to(sprite.transform, 1f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(0, 30f, 0), true).setIterations(-1, GoLoopType.PingPong).setEaseType(GoEaseType.ExpoInOut));
        });

        LayerOrderManager layerClass = GetComponent<LayerOrderManager>();

        if (layerClass != null)
        {
            // Sorting order comes from the parent's row. For example, y = 2 gives -8 + 31 = 23 and
            // y = 3 gives 19, so higher rows draw lower.
            layerClass.ChangeLayer(0, -parent.y * 4 + 31);
        }

        parent.childObject = this;
        parent.blockObjectsList.Add(gameObject);

        transform.parent = parent.transform;

        GameController.Instance.ItemSpawnedEvent(this);
        ItemClickEvent += TryToTakeItem;
    }

    public override void ClickAction()
    {
        ItemClickEvent();
    }

    private void TryToTakeItem()
    {
        // Unsubscribing first means a second click cannot start another take attempt.
        ItemClickEvent -= TryToTakeItem;

        GameController.Instance.ContainerOpenedEvent(itemLoot, this);

        switch (itemLoot.dungeonItemType)
        {
            case DUNGEONITEMTYPE.artifact:break;
        	    
            case DUNGEONITEMTYPE.consumable:
                SendItemInBag();
                break;

            case DUNGEONITEMTYPE.nonusable:
                SendItemInBag();
                break;
        	    
            case DUNGEONITEMTYPE.instantEffect:
                InstanceAction();
                break;

        }

    }

    private void SendItemInBag()
    {
        if (isTaken) return;
        ButtonGameItem pickUpSlot = ControllerItemsMenu.Instance.checkPossiblePlaceForItem(itemLoot);

        if (pickUpSlot == null)
        {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, 
                new ShowTextArgs(I2.Loc.ScriptLocalization.Get("words/words_inventoryFull"),transform.position - new Vector3(-10f, 40f, 10), TEXTCOLORTYPE.silver, "EffectText")
            );

            // The retry is bound to ClickEvent because TryToTakeItem has already unsubscribed from
            // ItemClickEvent.
            ClickEvent = SendItemInBag;

			if (this.itemTween != null)
            {
				Go.Wait(this, 0.51f, obj =>
                {
					itemTween = Go.to(sprite.transform, 1f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(0, 30f, 0), true).setIterations(-1, GoLoopType.PingPong).setEaseType(GoEaseType.ExpoInOut));
				});
            }
            return;
        }

        // Marked before the 0.15 s delay, so a click inside that window does nothing.
        isTaken = true;

        Go.Wait(this, 0.15f, obj =>
        {
            MoveToBag();
        });

        if (pickUpSlot != null)
        {
            pickUpSlot.AddItem(itemLoot);
        }

        // Stops further clicks and frees the block, while the flight animation still runs.
        ClickEvent -= ClickAction;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<ParentObject>().parent.BLOCKTYPE = DUNGEONBLOCKTYPE.empty;
    }

    private void MoveToBag()
    {
        Go.to(sprite_shadow.transform, 0.2f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.ExpoIn));
        sprite.renderer.sortingLayerName = "gui";
        sprite.SortingOrder = 10;

        if (itemTween != null)
        {
            itemTween.pause();
        }
        // Removes the bob and any other transform tweens so they don't fight the flight tween.
        Go.killAllTweensWithTarget(sprite.transform);

        // The sprite flies to the bag and turns 180 degrees. Its colour then changes by -1 alpha
        // relative, fading it out, after which the bag blinks and the object is destroyed.
        itemTween = Go.to(sprite.transform, 0.6f,
            new GoTweenConfig()
            .vector3Prop("position",
                HeroGui.use.hero_bag.position - new Vector3(0f, 0f, 5f))
                .rotation(new Vector3(0, 0, 180f), true)
                .setEaseType(GoEaseType.BackIn)
                .onComplete(
                    obj =>
                    {
                        Go.to(sprite.GetComponent<tk2dBaseSprite>(),
                            0.1f,
                            new GoTweenConfig()
                                .colorProp("color",
                                    new Color(0f, 0f, 0f, -1f),
                            true).setEaseType(GoEaseType.Linear).onComplete(obj2 =>
                    {
                                HeroGui.use.BagBlink();
                        Destroy(gameObject);
                    }));
                }));

        itemTween.play();

        // The shrink starts at 0.29 s and ends at 0.59 s, just before the 0.6 s flight lands.
        Go.to(sprite, 0.3f, new GoTweenConfig().vector3Prop("scale", new Vector3(0.2f, 0.2f, 0.2f)).setEaseType(GoEaseType.BackIn).setDelay(0.29f));
    }

    private void InstanceAction()
    {
        Go.to(sprite_shadow.transform, 0.2f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.ExpoIn));
        if (itemTween != null)
        {
            itemTween.pause();
        }
        // Relative colour change of +1 alpha while the sprite rises 100 units over 0.5 s.
        Go.to(sprite, 0.2f, new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 1f), true).setEaseType(GoEaseType.ExpoIn));
        itemTween = Go.to(sprite.transform, 0.5f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(0, 100f, 0), true).setEaseType(GoEaseType.ExpoIn));

        Go.to(this, 0.7f, new GoTweenConfig().onComplete(obj =>
        {
            // Adding -1 to each scale axis shrinks a scale of 1 down to 0, after which the sprite
            // is hidden.
            Go.to(sprite, 0.5f, new GoTweenConfig().vector3Prop("scale", new Vector3(-1, -1, -1), true).setEaseType(GoEaseType.BackInOut).onComplete(obj2 =>
            {
                sprite.gameObject.SetActive(false);
            }));

            // The item's effect fires at about 1.2 s, before the object is destroyed at 1.5 s.
            Go.Wait(this, 0.5f, obj3 =>
            {
                itemLoot.GlobalAction();
            });
        }));

        Go.Wait(this, 1.5f, obj =>
        {
            Destroy(gameObject);
        });
    }
}
