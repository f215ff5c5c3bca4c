// Stand-in for the 2D Toolkit (tk2d) sprites and their sprite collection: plain renderers that keep
// the colour, the sprite name and the clip rectangle the code sets. There is no art: a collection
// names its sprites on first use (id 0 is the blank first sprite) and a sprite is a unit square.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData
{
	/// <summary>The one collection every sprite uses unless the scene gives it another.</summary>
	public static readonly tk2dSpriteCollectionData Default = new tk2dSpriteCollectionData();

	public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition> { new tk2dSpriteDefinition { name = "" } };

	public int GetSpriteIdByName(string name)
	{
		int id = spriteDefinitions.FindIndex(d => d.name == name);
		if (id >= 0) return id;
		spriteDefinitions.Add(new tk2dSpriteDefinition { name = name });
		return spriteDefinitions.Count - 1;
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] private Color _color = Color.white;
	[SerializeField] private tk2dSpriteCollectionData _collection;
	[SerializeField] private int _spriteId;

	public Color color { get { return _color; } set { _color = value; } }

	public tk2dSpriteCollectionData Collection
	{
		get { return _collection ?? tk2dSpriteCollectionData.Default; }
		set { _collection = value; }
	}

	public tk2dSpriteDefinition CurrentSprite { get { return Collection.spriteDefinitions[_spriteId]; } }

	public void SetSprite(string spriteName) { _spriteId = Collection.GetSpriteIdByName(spriteName); }

	/// <summary>Local bounds: a unit square around the object.</summary>
	public Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dTiledSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
	[SerializeField] private Rect _clipRect = new Rect(0, 0, 1, 1);

	public Rect ClipRect { get { return _clipRect; } set { _clipRect = value; } }
}
