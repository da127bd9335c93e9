// Stand-in for 2D Toolkit: sprites keep colour, sprite id/name and sorting order; the art is absent (a 1x1 unit placeholder).
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] private Color _color = Color.white;
	[SerializeField] private Vector3 _scale = Vector3.one;
	[SerializeField] private int _spriteId;
	[SerializeField] private string _spriteName;
	[SerializeField] private int _sortingOrder;
	private tk2dSpriteDefinition _definition = new tk2dSpriteDefinition();

	public Color color { get { return _color; } set { _color = value; } }
	public int spriteId { get { return _spriteId; } set { _spriteId = value; } }
	public int SortingOrder { get { return _sortingOrder; } set { _sortingOrder = value; } }
	public tk2dSpriteDefinition CurrentSprite { get { return _definition; } }

	public void SetSprite(int newSpriteId) { _spriteId = newSpriteId; }

	/// <summary>
	/// Any name is accepted and gives true without changing spriteId; 2D Toolkit looks the name up
	/// in the sprite collection.
	/// </summary>
	public bool SetSprite(string spriteName)
	{
		_spriteName = spriteName;
		return true;
	}

	public Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(_scale.x, _scale.y, 0f)); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] private Vector2 _dimensions = new Vector2(50f, 50f);

	public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; } }
}

public class tk2dSpriteDefinition
{
	public Vector2 texelSize = new Vector2(0.01f, 0.01f);
}
