/*
 * Holds a stat button's selection marker and two text meshes, and hides the marker on Awake.
 */
#region Using Statements

using UnityEngine;

#endregion

public class Button_stats : MonoBehaviour {

    public GameObject obj_selecter;

    [SerializeField]
    private tk2dTextMesh tMesh_val;

    [SerializeField]
    private tk2dTextMesh tMesh_leib;

    private void Awake()
    {
        obj_selecter.SetActive(false);
    }
}
