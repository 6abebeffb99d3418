using System;

/// <summary>
/// Payload of Creature.SetDrawLayer.
/// </summary>
public class DrawLayerArgs : EventArgs
{

}
