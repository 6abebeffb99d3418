/*
 * Drives one door in a room: on Awake it builds its open and close animation names from the loaded
 * dungeon's type id and shows a blank sprite. Click resolves where this door leads in world space,
 * and the other methods show, hide or animate it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoorHandler : MonoBehaviour {

	 [SerializeField] private string doorID;
	[SerializeField] private Room room_parent;
	[SerializeField] private tk2dSpriteAnimator door_animation;

    private string animID_openDoor;
    private string animID_closeDoor;

	void Awake ()
    {
        // Runs during Instantiate, so DungeonLoader.Instance and its dungeonRaw must already be
        // set when the room holding this door is created.
        animID_openDoor = "door_withoutKey_" + DungeonLoader.Instance.dungeonRaw.dungeonTypeID;
        animID_closeDoor = "door_withoutKeyDown_" + DungeonLoader.Instance.dungeonRaw.dungeonTypeID;
        door_animation.Sprite.SetSprite("blank");
	    
	}
	
	public void Click()
    {
        // The neighbour is looked up by this door's id. The connector id stored on that room then
        // gives the matching door point there, which is offset by that room's position to get a
        // world point.
        Room to_room = room_parent.room_neighbours[doorID];
        List<Vector3> door_world_points = new List<Vector3>();
        
        string relative_door_point_id = to_room.room_connectorIds[doorID];
        Vector3 point_world_position = to_room.transform.position + to_room.door_points[relative_door_point_id];
        door_world_points.Add(point_world_position);

        
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        door_animation.Play(animID_openDoor);
    }

    public void Close()
    {
        door_animation.Play(animID_closeDoor);
    }
}
