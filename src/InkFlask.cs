using UnityEngine;

/// <summary>
/// Ink flask artifact: while worn, a spent spell scroll is kept a quarter of the time (ButtonGameSkill reads the
/// InkFlask status).
/// </summary>
public class InkFlask : StatusArtifact
{
    public InkFlask() : base(MODIFIERTYPE.InkFlask) { }
}
