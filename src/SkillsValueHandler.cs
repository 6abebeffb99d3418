using UnityEngine;
using Prime31.ZestKit;


/// <summary>
/// No members; it holds no state or behaviour.
/// </summary>
public class SkillsValueHandler : MonoBehaviour 
{
}
