using UnityEngine;

/// <summary>
/// Discount artifact: the trader's prices are 20% (its @val0) lower while it is worn (the hero's Discount vital).
/// </summary>
public class Discount : VitalBuffArtifact
{
    public Discount() : base("Discount", 20f) { }
}
