/*
 * Lets a group of renderers, plus an optional shadow, move to another sorting layer and order, and
 * then move back. ChangeLayer stores the first renderer's current layer and order in layerID and
 * layerORDER before applying the new ones. RevertLayer re-applies those stored values. With
 * manualChanging set, the inspector values captured in Awake are re-applied each time the object
 * is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class LayerOrderManager : MonoBehaviour
{
    [SerializeField] private int layerID;
    [SerializeField] private int layerORDER;
    [SerializeField] private int extraOrder;

    // used for manualChanging
    [SerializeField] private bool manualChanging;

    [SerializeField] private List<Renderer> spriteList = new List<Renderer>();
    [SerializeField] private Renderer shadowR;

    private int manualLayerID;
    private int manualLayerORDER;

    void Awake()
    {
        manualLayerID = layerID;
        manualLayerORDER = layerORDER;
    }
    void OnEnable()
    {
        if (manualChanging == true)
        {
            // Uses the values copied in Awake, because ChangeLayer overwrites layerID and
            // layerORDER.
            ChangeLayer(manualLayerID, manualLayerORDER);
        }
    }
    public void ChangeLayer(int layerID, int layerORDER)
    {
        // spriteList must contain at least one renderer, because its first entry supplies the
        // values that RevertLayer uses later.
        this.layerID = spriteList[0].sortingLayerID;
        this.layerORDER = spriteList[0].sortingOrder;

        for (int i = 0; i < spriteList.Count; i++)
        {
            spriteList[i].sortingLayerID = layerID;
            // With a layerORDER of 5 and an extraOrder of 2, every sprite gets order 7 and the
            // shadow gets 6, so the shadow draws just beneath the sprites.
            spriteList[i].sortingOrder = layerORDER + extraOrder;
        }

        if (shadowR != null)
        {
            shadowR.sortingLayerID = layerID;
            shadowR.sortingOrder = layerORDER + extraOrder - 1;
        }
    }
    public void RevertLayer()
    {
        for (int i = 0; i < spriteList.Count; i++)
        {
            spriteList[i].sortingLayerID = layerID;
            spriteList[i].sortingOrder = layerORDER + extraOrder;
        }

        if (shadowR != null)
        {
            shadowR.sortingLayerID = layerID;
            shadowR.sortingOrder = layerORDER + extraOrder - 1;
        }
    }
}
