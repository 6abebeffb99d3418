using UnityEngine;


using UnityEngine;

using PathologicalGames;

using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.ObscuredTypes.EditorDebug;

/// <summary>
/// Holds no members.
/// </summary>
public class Controller_menu : MonoBehaviour {

}
