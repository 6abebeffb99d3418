/// <summary>
/// Which reading of a vital: base, adjusted base or current value.
/// </summary>
public enum VITALVALUETYPE
{
	baseValue,
	adjustedBaseValue,
	currentValue
}
