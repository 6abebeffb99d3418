/// <summary>
/// Callback that takes a Menu_base as its only argument.
/// </summary>
public delegate void MenuCallBack(Menu_base menu);
