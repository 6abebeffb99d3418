using UnityEngine;

/// <summary>
/// Farmer's hat artifact: adds 10 loot luck (its @val0) while worn, so monsters leave more flowers, sulphur and
/// stones.
/// </summary>
public class FarmerHat : VitalBuffArtifact
{
    public FarmerHat() : base("LootLuck", 10f) { }
}
