/// <summary>
/// The hero's data; ObjectHero fills its vitals itself.
/// </summary>
[System.Serializable]
public class ObjectDataHero : ObjectDataCreature
{

}
