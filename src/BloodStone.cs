using UnityEngine;

/// <summary>
/// Blood stone artifact: adds 5 health (its @val0) while worn.
/// </summary>
public class BloodStone : VitalBuffArtifact
{
    public BloodStone() : base("HP", 5f) { }
}
