using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// A type destroyer's bolt, flying on a curve from the destroyer to one tile it removes. A special
	/// type other than None turns the struck tile into that special before it goes.
	/// </summary>
	public class BoardAnimationSpecialSwapTypeDestroyer : BoardAnimationTimed
	{
		public static float animationDuration = 0.7f;

		private TileSlot _target;
		private SpecialTileType _specialTileType;

		public static BoardAnimationSpecialSwapTypeDestroyer MakeObject(Vector3 from, TileSlot to, SpecialTileType specialTileType)
		{
			BoardAnimationSpecialSwapTypeDestroyer bolt = MakeOn<BoardAnimationSpecialSwapTypeDestroyer>("BoardAnimationTypeDestroyer", from, animationDuration);
			bolt._target = to;
			bolt._specialTileType = specialTileType;
			return bolt;
		}

		protected override void OnAnimationStart()
		{
			gameObject.AddComponent<AnimationBezierCurve>().StartAnimation(_target.transform.position, _duration);
		}

		protected override void OnAnimationEnd()
		{
			if (_specialTileType != SpecialTileType.None && _target.TileObject != null) {
				_target.TileObject.MakeSpecial(_specialTileType);
			}
			Destroy();
		}
	}
}
