using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a creature's sprites, its shadow and the effect renderers registered with it on one
/// sorting layer. The sprites keep the order they have among themselves; the shadow goes one order
/// below the given one.
/// </summary>
public class LayerBehaviour : MonoBehaviour
{
    public int BaseLayer;
    public int BaseOrder;
    public int BaseShadowLayer;

    [SerializeField]
    public Renderer ShadowRenderer;

    public List<SpriteRenderer> AllUnitySprites = new List<SpriteRenderer>();
    public List<SpriteRendererContainer> SpriteContainers = new List<SpriteRendererContainer>();

    List<int> extraOrders = new List<int>();

    protected virtual void Awake()
    {
        if (AllUnitySprites.Count == 0)
        {
            foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
            {
                if (sprite != ShadowRenderer)
                    AllUnitySprites.Add(sprite);
            }
        }

        // Each sprite keeps its distance from the lowest order, e.g. orders 3, 5 and 4 become 0, 2
        // and 1 above the order given to ChangeLayer.
        int lowest = int.MaxValue;
        for (int i = 0; i < AllUnitySprites.Count; i++)
            lowest = Mathf.Min(lowest, AllUnitySprites[i].sortingOrder);
        for (int i = 0; i < AllUnitySprites.Count; i++)
            extraOrders.Add(AllUnitySprites[i].sortingOrder - lowest);
    }

    public virtual void ChangeLayer(int layerID, int layerOrder)
    {
        for (int i = 0; i < AllUnitySprites.Count; i++)
        {
            AllUnitySprites[i].sortingLayerID = layerID;
            AllUnitySprites[i].sortingOrder = layerOrder + extraOrders[i];
        }

        if (ShadowRenderer != null)
        {
            ShadowRenderer.sortingLayerID = layerID;
            ShadowRenderer.sortingOrder = layerOrder - 1;
        }

        for (int i = 0; i < SpriteContainers.Count; i++)
            SpriteContainers[i].SetLayerTo(layerID, layerOrder);
    }

    public void ChangeLayerToBase()
    {
        ChangeLayer(BaseLayer, BaseOrder);

        if (ShadowRenderer != null)
            ShadowRenderer.sortingOrder = BaseShadowLayer;
    }

    public void RemoveFromList(SpriteRendererContainer container)
    {
        SpriteContainers.Remove(container);
    }
}
