// Stand-in for Vectrosity (line drawing): the line's points, colour and width; nothing is drawn.
using UnityEngine;

namespace Vectrosity
{
	public class VectorLine
	{
		public Vector3[] points3;
		public Color color;
		public float lineWidth;
		public bool active = true;
		public string name;

		public VectorLine(string name, Vector3[] points, Color color, float width)
		{
			this.name = name;
			points3 = points;
			this.color = color;
			lineWidth = width;
		}

		public void Draw3D()
		{
		}

		public static void Destroy(ref VectorLine line)
		{
			line = null;
		}
	}
}
