// Stand-in for 2D Toolkit: a text mesh keeps its text and colour; the font is absent (each character a 1x1 unit cell).
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] private string _text = string.Empty;
	[SerializeField] private Color _color = Color.white;
	[SerializeField] private Vector3 _scale = Vector3.one;

	public string text { get { return _text; } set { _text = value; } }
	public Color color { get { return _color; } set { _color = value; } }

	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		float width = (str == null ? 0 : str.Length) * _scale.x;
		return new Bounds(new Vector3(width / 2f, 0f, 0f), new Vector3(width, _scale.y, 0f));
	}
}
