/*
 * Declares an empty MonoBehaviour with no fields or behavior.
 */
using UnityEngine;


using UnityEngine;

using PathologicalGames;


public class Controller_menu : MonoBehaviour {

}
