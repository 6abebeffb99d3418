/// <summary>
/// Callbacks taking zero, one or two typed arguments and returning nothing.
/// </summary>
public delegate void GameCallback();
public delegate void GameCallback<T>(T a);
public delegate void GameCallback<T, U>(T a, U b);
