using System.Collections.Generic;

/// <summary>
/// The Witch's demons. While she has one, the first of them takes the hits meant for her; a demon
/// leaves the list when it dies.
/// </summary>
public class SummonDemon : Skill
{
    public static List<ObjectMonster> Allies = new List<ObjectMonster>();
}
