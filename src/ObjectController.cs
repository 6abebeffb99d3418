using UnityEngine;

/// <summary>
/// Base of the controllers of dungeon objects (MonsterController).
/// </summary>
public class ObjectController : MonoBehaviour {
}
