/*
 * Declares the description contract shared by dungeon events and unique items, plus an event
 * payload that carries such an item together with its colours.
 */
using System.Collections.Generic;

public interface IDescribable {
    string[] iGetDescription(HEXCOLORBASE hexColor);
    string[] GetDescription();
    string[] GetStandartDescription(HEXCOLORBASE hexColor, Dictionary<string, float> vals);

}
public class DescriptionArgs:EventArguments {
    public IDescribable item;
    public UnityEngine.Color[] cols;
    public DescriptionArgs(IDescribable item, UnityEngine.Color[] cols) {
        this.item = item;
        this.cols = cols;
    }
}
