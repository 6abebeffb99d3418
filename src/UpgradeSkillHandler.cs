/*
 * Declares an empty MonoBehaviour; attached to an object, it does nothing.
 */
using UnityEngine;

public class UpgradeSkillHandler : MonoBehaviour {


}
