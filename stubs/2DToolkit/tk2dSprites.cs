// Stand-in for 2D Toolkit (tk2d): sprite components (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dClippedSprite) that keep colour, scale, sprite, size and sorting order as set and draw nothing.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId;
	[SerializeField] string _spriteName;
	[SerializeField] int sortingOrder;

	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
	public tk2dSpriteCollectionData Collection { get { return collection; } }

	// The id indexes the collection's sprite names; the name is kept too, for sprites without a collection.
	public int spriteId
	{
		get { return _spriteId; }
		set
		{
			_spriteId = value;
			if (collection != null && value >= 0 && value < collection.spriteNames.Count) _spriteName = collection.spriteNames[value];
		}
	}
	public string CurrentSpriteName { get { return _spriteName; } }

	public int SortingOrder
	{
		get { return renderer != null ? renderer.sortingOrder : sortingOrder; }
		set { sortingOrder = value; if (renderer != null) renderer.sortingOrder = value; }
	}

	public int GetSpriteIdByName(string name) { return collection != null ? collection.GetSpriteIdByName(name) : -1; }

	public bool SetSprite(int newSpriteId) { spriteId = newSpriteId; return true; }
	public bool SetSprite(string spriteName)
	{
		_spriteName = spriteName;
		_spriteId = GetSpriteIdByName(spriteName);
		return _spriteId != -1;
	}
	public bool SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) { collection = newCollection; return SetSprite(newSpriteId); }
	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName) { collection = newCollection; return SetSprite(spriteName); }

	// Nothing is drawn, so there is no mesh to rebuild.
	public void Build() { }

	// A sprite is taken as one unit square, scaled.
	public virtual Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(scale.x, scale.y, 0f)); }

	// A box collider the size of the sprite, on this object.
	public void CreateSimpleBoxCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) box = gameObject.AddComponent<BoxCollider>();
		Bounds b = GetBounds();
		box.center = b.center;
		box.size = b.size;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(50f, 50f);
	public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; } }

	public override Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(dimensions.x * scale.x, dimensions.y * scale.y, 0f)); }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	[SerializeField] Rect _clipRect = new Rect(0f, 0f, 1f, 1f);
	public Rect ClipRect { get { return _clipRect; } set { _clipRect = value; } }
}
