/// <summary>
/// undead, forest, desert are also the act index (0..2) into per-world arrays. Artifacts are
/// listed under ice and must match every world in ItemDataDescription.ReturnArtifact.
/// </summary>
[System.Flags]
public enum WORLDTYPE
{
	undead = 0,
	forest = 1,
	desert = 2,
	sewer = 4,
	hell = 8,
	all = forest | desert | sewer | hell,
	ice = all
}
