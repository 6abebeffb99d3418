/*
 * Copies the inspector sorting layer name and order to this object's MeshRenderer once, in Awake.
 * A MeshRenderer is required.
 */
using UnityEngine;

public class LayerOrderMeshManager : MonoBehaviour
{
    public int SortingOrder;

    public string SortingLayerName="Default";
	// Use this for initialization
	void Awake () {
        gameObject.GetComponent<MeshRenderer>().sortingLayerName = SortingLayerName;
        gameObject.GetComponent<MeshRenderer>().sortingOrder = SortingOrder;
	
	}
	

}
