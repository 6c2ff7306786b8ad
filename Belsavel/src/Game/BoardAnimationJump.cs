using System;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// A piece that jumps from a point onto a slot: onStart runs when the jump starts, onLand when it
	/// lands, after which the piece goes unless it is kept.
	/// </summary>
	public class BoardAnimationJump : BoardAnimationTimed
	{
		public const float JUMP_DURATION = 0.5f;

		private TileSlot _destination;
		private bool _rotate;
		private bool _keepAfterLanding;
		private float _height;
		private Action<GameObject> _onStart;
		private Action<GameObject> _onLand;

		public static BoardAnimationJump MakeObject(Vector3 from, TileSlot to, string materialName, bool rotate, bool keepAfterLanding, float height, Action<GameObject> onStart, Action<GameObject> onLand)
		{
			BoardAnimationJump jump = MakeOn<BoardAnimationJump>("BoardAnimationJump", from, JUMP_DURATION);
			jump._destination = to;
			jump._rotate = rotate;
			jump._keepAfterLanding = keepAfterLanding;
			jump._height = height;
			jump._onStart = onStart;
			jump._onLand = onLand;
			MeshRenderer meshRenderer = jump.gameObject.AddComponent<MeshRenderer>();
			meshRenderer.material = Resources.Load<Material>("Materials/" + materialName);
			return jump;
		}

		protected override void OnAnimationStart()
		{
			gameObject.AddComponent<AnimationJump>().StartAnimation(_destination.transform.position, _duration, _rotate, _height);
			if (_onStart != null) {
				_onStart(gameObject);
			}
		}

		protected override void OnAnimationEnd()
		{
			if (_onLand != null) {
				_onLand(gameObject);
			}
			if (!_keepAfterLanding) {
				Destroy();
			}
		}
	}
}
