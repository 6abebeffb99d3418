/*
 * Component with no members, so it adds nothing to its object.
 */
using UnityEngine;


public class SkillsValueHandler : MonoBehaviour 
{
}
