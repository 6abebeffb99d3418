/// <summary>
/// A callback that takes a T and a U and returns nothing.
/// </summary>
public delegate void ControllerCallback<T, U>(T a, U b);
