/*
 * Fills one row of the stats panel with a localised label and the hero's current value for a named
 * vital, and places the row by its index. INI expects id and odd to be set first. UpdateValue
 * refreshes only the value text and leaves the label and position alone.
 */
using UnityEngine;


public class HeroStatStrip : MonoBehaviour
{

	[SerializeField]
	tk2dTextMesh tMesh_leib;

	[SerializeField]
	tk2dTextMesh tMesh_value;

	[SerializeField]
	GameObject obj_strip;

	[SerializeField]
	public int id;

	[SerializeField]
	public int odd;

	[SerializeField]
	string loc_id;

	[SerializeField]
	string val_id;

	public void INI()
	{
		if(odd==0)
		{
			this.obj_strip.gameObject.SetActive(false);
		}
		else
		{
			this.obj_strip.gameObject.SetActive(true);
		}

		string _Leib = I2.Loc.ScriptLocalization.Get("descr/"+loc_id);
		Vital val = ObjectHero.Instance.ReturnVital(val_id);
		string _Value = val.CurrentValue+val.extraSymbol;
		this.tMesh_leib.text = _Leib;
		this.tMesh_leib.maxChars = _Leib.Length;

		this.tMesh_value.text = _Value;
		this.tMesh_value.maxChars = this.tMesh_value.text.Length;


		// Rows stack 30 units apart starting at y = -56: row 0 sits at -56 and row 2 at -116.
		this.transform.localPosition = new Vector3(-129.5f,-56-(this.id*30f),-1);
	}

    public void UpdateValue()
    {
        Vital val = ObjectHero.Instance.ReturnVital(val_id);
        string _Value = val.CurrentValue + val.extraSymbol;
        this.tMesh_value.text = _Value;
        this.tMesh_value.maxChars = this.tMesh_value.text.Length;
    }




}
