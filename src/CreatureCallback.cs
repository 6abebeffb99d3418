/// <summary>
/// Two callbacks of one name: one takes a T, the other a T and a U.
/// </summary>
public delegate void CreatureCallback<T>(T a);
public delegate void CreatureCallback<T, U>(T a, U b);
