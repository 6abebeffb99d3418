/// <summary>
/// Handler type that takes a single ObjectMonster and returns nothing.
/// </summary>
public delegate void MonsterObjectCallback(ObjectMonster monster);
