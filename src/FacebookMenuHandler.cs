/*
 * Each time it is enabled, shows or hides the social object according to the ForceEnable inspector
 * flag.
 */
using UnityEngine;


using UnityEngine;

using PathologicalGames;


public class FacebookMenuHandler : MonoBehaviour {

    [SerializeField]
    private bool        ForceEnable;

    [SerializeField]
    private GameObject  obj_social;

    void OnEnable()
    {
        obj_social.SetActive( ForceEnable );
    }

    void OnDisable()
    {
    
    }

}
