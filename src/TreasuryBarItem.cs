/*
 * Fills one treasury bar slot for an item id. When the player's statistics mark the item as
 * discovered, INI shows its icon, localized name and eyes; otherwise it shows a question mark with
 * a white "Unknown" label.
 */
using I2.Loc;
using UnityEngine;

public class TreasuryBarItem : MonoBehaviour
{
    #region VARIABLES
    [SerializeField]
    private GameObject obj_question;

    [SerializeField]
    private tk2dSprite spr_icon;

    [SerializeField]
    private tk2dTextMesh tmesh_name;

    [SerializeField]
    private GameObject obj_eyes;

    #endregion
    #region INI
    public void INI(string id)
    {
        var item = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem(id);
        // The statistics must contain an entry with this id, because Find returns null otherwise
        // and reading isDiscovered would throw.
        var itemDataDes = DataController.CurrentData.gameStatistics.data.GetItemsData().Find(_it => _it.id == id);
        if (itemDataDes.isDiscovered)
        {
            spr_icon.SetSprite(item.picID);
            spr_icon.gameObject.SetActive(true);
            obj_question.SetActive(false);
            // Only the text before the first '#' of the localized string is used as the name.
            tmesh_name.text = ScriptLocalization.Get("items/"+item.id).Split('#')[0];
            // maxChars is set to the text length so the whole name fits the mesh's character
            // limit, and Commit then applies the text and colors.
            tmesh_name.maxChars = tmesh_name.text.Length;
            tmesh_name.color = new Color(230f / 255f, 1f, 0f, 1f);
            tmesh_name.color2 = new Color(1f, 121f / 255f, 0, 1f);
            tmesh_name.Commit();
            obj_eyes.SetActive(true);
        }
        else
        {
            spr_icon.gameObject.SetActive(false);
            obj_question.SetActive(true);
            tmesh_name.text = ScriptLocalization.Get("Treasury/Unknown");
            tmesh_name.maxChars = tmesh_name.text.Length;
            tmesh_name.color = new Color(1f, 1f, 1f, 1f);
            tmesh_name.color2 = new Color(1f, 1f, 1f, 1f);
            tmesh_name.Commit();
            obj_eyes.SetActive(false);
        }
    }
    #endregion
}
