/*
 * Holds a set of renderers with a base sorting layer and order, moves them all to another layer
 * with an extra order offset, and can put them back.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteRendererContainer
{
    public int baseLayer = 0;
    public int baseLayerOrder = 0;
    public int extraOrder = 0;
    public List<Renderer> renderList = new List<Renderer>();
    /// <summary>
    /// Stores the given list itself, so later changes to it change which renderers are moved.
    /// </summary>
    public SpriteRendererContainer(int baseLayer, int baseLayerOrder, int extraOrder, List<Renderer> renderList)
    {
        this.extraOrder = extraOrder;
		this.baseLayer = baseLayer;
		this.baseLayerOrder = baseLayerOrder;
        this.renderList = renderList;
    }

	public void SetToBase () 
	{
		for(int i = 0; i < renderList.Count; i++)
		{
			renderList[i].sortingLayerID = baseLayer;
			renderList[i].sortingOrder = baseLayerOrder;
		}
	}

    /// <summary>
    /// extraOrder is added only here, so order 5 with extraOrder 2 gives 7; SetToBase restores
    /// baseLayerOrder without it.
    /// </summary>
    public void SetLayerTo(int layer, int order)
    {
        for(int i = 0; i < renderList.Count; i++)
        {
            renderList[i].sortingLayerID = layer;
            renderList[i].sortingOrder = order + extraOrder;
        }
    }
}
