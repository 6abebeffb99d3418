using UnityEngine;

/// <summary>
/// Global buff for the alchemist whom the hero paid in full. MenuAlchemist adds it to the
/// GameController and lists it in ActiveGlobalBuffs, from where GameController adds it again by
/// name at each run's start; the alchemist floor checks that list and drops the potion chest at
/// once.
/// </summary>
public class AlchemistHelp : MonoBehaviour
{
}
