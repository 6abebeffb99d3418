/*
 * Shows one crafting price as an owned/needed count with an icon, red when the owned amount is
 * short and green otherwise. INI must run first: it finds the matching item button in
 * ControllerItemsMenu and stores the price that the check and pay methods compare against.
 */
using UnityEngine;


public class CraftPriceLeib : MonoBehaviour {

    [SerializeField]
    private tk2dTextMesh    tmesh_number;

    [SerializeField]
    private tk2dSprite      spr_icon;

    public ButtonGameItem   currentItemBtn;
    public string           spriteID;

    private ReceipPrice     price;

    public void INI( ReceipPrice pr ){

        var amount = 0;

        price = pr;

        // Matched by item id; when no button holds this item the result is null, and the else
        // branch shows 0 owned.
        currentItemBtn = ControllerItemsMenu.Instance.list_btnItems.Find( ( btn )=>{ return btn.item != null && btn.item.id == pr.id; });

        if( currentItemBtn != null){
            amount = currentItemBtn.amount;
            tmesh_number.text = amount + "/" + pr.amount.ToString();
            
            var data = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem( pr.id );
            spr_icon.SetSprite( data.picID );
            spriteID = data.picID;

            // For example, 3 owned against a price of 5 shows 3/5 in red, while 5 or more shows
            // green.
            if( currentItemBtn.amount < price.amount ){
                tmesh_number.color = new Color( 1, 0.09803922f, 0, 1);
            }else{
                tmesh_number.color = new Color( 0, 1, 0, 1 );
            }
        }else{
            tmesh_number.text = "0/" + pr.amount.ToString();
            tmesh_number.color = new Color( 1, 0.09803922f, 0, 1);

            var data = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem( pr.id );
            spr_icon.SetSprite( data.picID );
            spriteID = data.picID;
        }


    }

    public bool CheckIfWillDropSpace(){

        // Only an exact match returns true, since paying would then leave the slot at zero; this
        // reads currentItemBtn directly, so INI must have found a button.
        if( currentItemBtn.amount == price.amount ){ 
            tmesh_number.color = new Color( 1, 0.09803922f, 0, 1);
            return true;
        }
        return false;
    }

    public bool CheckPrice(){
        if( currentItemBtn == null ){ 
            tmesh_number.color = new Color( 1, 0.09803922f, 0, 1);
            return false; 
        }

        if( currentItemBtn.amount < price.amount ){ 
            tmesh_number.color = new Color( 1, 0.09803922f, 0, 1);
            return false; 
        }
        tmesh_number.color = new Color( 0, 1, 0, 1 );
        return true;
    }

    public void Pay(){
        // The label is rebuilt from the new amount, e.g. 7 owned with a price of 5 leaves 2/5 in
        // red.
        currentItemBtn.MinusItem( price.amount );
        tmesh_number.text = currentItemBtn.amount + "/" + price.amount.ToString();
        if( currentItemBtn.amount < price.amount ) tmesh_number.color = new Color( 1, 0.09803922f, 0, 1);
        else tmesh_number.color = new Color( 0, 1, 0, 1 );

        
    }

}
