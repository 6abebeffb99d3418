using UnityEngine;

/// <summary>
/// Summoning book artifact: while worn, each floor is made with one more monster (ObjectGenerator reads the
/// SummonBook status).
/// </summary>
public class SummonBook : StatusArtifact
{
    public SummonBook() : base(MODIFIERTYPE.SummonBook) { }
}
