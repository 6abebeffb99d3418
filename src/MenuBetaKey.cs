/*
 * A Menu_base subclass holding a text field and an object reference. Its INI override leaves the
 * passed table unused.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using DG.Tweening;

public class MenuBetaKey : Menu_base 
{
    #region FIELDS
    [SerializeField] private TextMeshPro tmesh_keyText;
    [SerializeField] private GameObject objproc;
    #endregion
    protected override void INI(Hashtable h)
    {
        
    }
}
