using UnityEngine;

/// <summary>
/// Wicked eye artifact: adds 5% critical chance (its @val0) while worn.
/// </summary>
public class WickedEye : VitalBuffArtifact
{
    public WickedEye() : base("CRIT", 5f) { }
}
