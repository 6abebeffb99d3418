/*
 * Attaches a monster's UI bar. INITIALIZE instantiates the prefab 120 units below the monster as
 * its child, fills it with HP, attack, type and element, positions and names it, subscribes
 * HandleBar to the owner's hit event and applies the monster's base layer. Later calls forward to
 * that bar, so RemoveBar and SetName need INITIALIZE to have run; the layer and render calls skip
 * when there is no bar.
 */
using UnityEngine;
using System;

public class UiMonsterBehaviour : CoreBehaviour
{
    [SerializeField]
    GameObject obj_uiPrefab;

    [SerializeField]
    public float UiExtraPosY;

    [SerializeField]
    string nameID = string.Empty;

    public MonsterUiBar currentUi;

    public void SetUiPrefab(GameObject obj)
    {
        obj_uiPrefab = obj;
	}

    protected override void CustomAwake()
    {
        base.CustomAwake();
    }

    public void RemoveBar()
    {
        currentUi.DestroyBar();
    }

    public void SetName(string nameID)
    {
        currentUi.SetName(nameID);
    }

    public void INITIALIZE(float hpVal, float atVal, MONSTERTYPE mtype, ELEMENT elem)
    {
        GameObject BarObject = Instantiate(obj_uiPrefab, transform.position - new Vector3(0, 120, 0), Quaternion.identity) as GameObject;

        BarObject.transform.parent = transform;

        currentUi = BarObject.GetComponent<MonsterUiBar>();

        currentUi.INI(hpVal, atVal, mtype, elem);

        currentUi.SetPosition(UiExtraPosY);

        currentUi.SetName(nameID);

        CoreParent.GetHit += HandleBar;

        LayerBehaviourMonster lbm = GetComponent<LayerBehaviourMonster>();

        ChangeLayer(lbm.BaseLayer, lbm.BaseOrder);
    }

    void HandleBar(EventArgs _args)
    {
        ObjectDataCreature data = CoreParent.ReturnObjectData() as ObjectDataCreature;
        // Each hit redraws the bar from the creature's current AT and HP.
        currentUi.RefreshBar(data.VitalParameteres.Params["AT"].CurrentValue, data.VitalParameteres.Params["HP"].CurrentValue);
    }

    public void SetRevertBar()
    {
        // Flips the prefab itself, so only bars instantiated after this call are mirrored.
        obj_uiPrefab.transform.localScale = new Vector3(-1, 1, 1);
    }

    public void ChangeLayer(int layerId, int layerOrder)
    {
        if(currentUi!=null)
        currentUi.ChangeLayer(layerId, layerOrder);
    }

    public void RenderAtValue(float to, float _base)
    {
       if (gameObject != null && currentUi != null)
            currentUi.RenderAT(to, _base);
    }

    public void RenderHPValue(float to)
    {
        if (gameObject != null && currentUi != null)
        currentUi.RenderHP(to);
    }
}
