/*
 * Creates a bar from a prefab as a child of the owner's transform, 135 units below it. It then
 * passes the current value, maximum, level, element and monster type to the bar's UiHpBar, if it
 * has one.
 */
using UnityEngine;

public class UiBarBehaviour : CoreBehaviour {

    [SerializeField]
    GameObject BarPrefab;

    [SerializeField]
    GameObject BarObject;

    protected override void CustomAwake()
    {
        base.CustomAwake();
    }

    public void INITIALIZE(float to, float current, int level, ELEMENT elem, MONSTERTYPE type)
    {
        BarObject = Instantiate(BarPrefab, CoreParent.selfTransform.position, Quaternion.identity) as GameObject;

        BarObject.transform.parent = CoreParent.selfTransform;

        BarObject.transform.localPosition = new Vector3(0, -135, 0);

        UiHpBar bar = BarObject.GetComponent<UiHpBar>();

        if (bar != null)
            
                bar.INIBar(current, to, level, elem, type);
    }

    
}
