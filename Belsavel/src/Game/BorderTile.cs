using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// One corner piece of the board's border. Its direction flags say which of the four cells around
	/// the corner are holes, which picks the piece of the border texture it shows.
	/// </summary>
	public class BorderTile : MonoBehaviour
	{
		[System.Flags]
		public enum BorderDirection
		{
			None = 0,
			Left = 1,
			Up = 2,
			Right = 4,
			Down = 8
		}

		public int X { get; set; }
		public int Y { get; set; }

		public string MaterialName { get; private set; }
		public BorderDirection Direction { get; private set; }

		public void UpdateMaterial(string materialName)
		{
			MaterialName = materialName;
			MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
			if (meshRenderer != null) {
				meshRenderer.material = Resources.Load<Material>("Materials/" + materialName);
			}
		}

		/// <summary>
		/// The border texture is a 4 by 4 atlas with one cell per combination of directions; the
		/// material's "_Cell" picks it.
		/// </summary>
		public void UpdateUVsForDirection(BorderDirection direction)
		{
			Direction = direction;
			MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
			if (meshRenderer != null && meshRenderer.material != null) {
				meshRenderer.material.SetFloat("_Cell", (int)direction);
			}
		}
	}
}
