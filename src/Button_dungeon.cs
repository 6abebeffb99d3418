/*
 * Fills a dungeon-select button from a DungeonSpec. INI loads the logo and localized name by
 * dungeon id, shows a progress count, and styles the button by status.
 */
using UnityEngine;

public class Button_dungeon : MonoBehaviour {

	[SerializeField]GameObject obj_stats;
	[SerializeField]tk2dTextMesh tMesh_name;
	[SerializeField]tk2dTextMesh tMesh_num;
	[SerializeField]SpriteRenderer sprite_logo;
	[SerializeField]EasySprite_GrayScale sprite_handler;
	[SerializeField]DungeonSpec dungeon;

	public Button_dungeon()
	{
	}

	public void INI(DungeonSpec d)
	{
		transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

		dungeon = d;
		sprite_logo.sprite = Resources.Load<Sprite> ("pic_" + dungeon.id);
		tMesh_name.text = I2.Loc.ScriptLocalization.Get ("Sheet1/d_" + dungeon.id + "_name", false);

		int dummy_count_number_of_achievement_got = 0;

		// Only rooms with a nonzero room_typeID count, so five rooms with two of type 0 give "0 /
		// 3".
		int max = dungeon.dungeonRaw.roomData.FindAll (item => item.room_typeID != 0).Count;
		tMesh_num.text = dummy_count_number_of_achievement_got + " / " + max;

		// Other statuses leave the logo color and stats object as they were.
		if (d.dungeonStatus == DungeonSpec.STATUS.canBeOpened) {
			obj_stats.gameObject.SetActive (false);
			sprite_logo.color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
		} else if (d.dungeonStatus == DungeonSpec.STATUS.opened) {
			sprite_logo.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			obj_stats.gameObject.SetActive (true);
		}
	}
}
