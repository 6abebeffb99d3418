/*
 * Each time the object is enabled, fills the text mesh from the platform_locID localization entry,
 * sizes maxChars to fit, and commits the mesh.
 */
using UnityEngine;
using I2.Loc;

public class DiffierentLocalization : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh tmesh_leib;
    
    [SerializeField]
    private string mob_locID;

    [SerializeField]
    private string platform_locID;

    void OnEnable()
    {
        tmesh_leib.text = ScriptLocalization.Get(platform_locID);
        tmesh_leib.maxChars = tmesh_leib.text.Length;
        tmesh_leib.Commit();
    }
}
