using UnityEngine;
using UnityEngine.UI;
using ME;
using DarkTonic.MasterAudio;

/// <summary>
/// Declares no members of its own.
/// </summary>
public class EvilMushroom : ParentObject {
}
