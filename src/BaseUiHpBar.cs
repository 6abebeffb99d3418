using UnityEngine;

/// <summary>
/// Base of the plain hp bars that UiBarBehaviour places under a creature.
/// </summary>
public class BaseUiHpBar : MonoBehaviour
{

}
