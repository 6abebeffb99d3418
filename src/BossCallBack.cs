/// <summary>
/// A callback that takes no arguments and returns nothing at all.
/// </summary>
public delegate void BossCallBack();
