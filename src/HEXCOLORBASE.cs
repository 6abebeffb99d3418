/// <summary>
/// Colour base passed to ItemData.ReturnDescription to colour an item's description text.
/// </summary>
public enum HEXCOLORBASE
{
	dark,
	light,
	lightMed,
	lightMonochrome,
	grey
}
