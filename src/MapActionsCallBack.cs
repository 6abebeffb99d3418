/// <summary>
/// Callback for map actions, given a string id and an object.
/// </summary>
public delegate void MapActionsCallBack(string id, object obj);
