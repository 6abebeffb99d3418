/// <summary>
/// Picks Controller.ViewEvent's action: SpawnViewObj takes GenericSpawnArgs, ShowText takes
/// ShowTextArgs.
/// </summary>
public enum CONTROLLERSTATE
{
	SpawnViewObj,
	ShowText
}
