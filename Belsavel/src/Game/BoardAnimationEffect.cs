using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
	/// <summary>
	/// A particle effect prefab played on a slot for a set time, then returned.
	/// </summary>
	public class BoardAnimationEffect : BoardAnimationTimed
	{
		private string _effectName;

		public static BoardAnimationEffect MakeObject(TileSlot slot, string effectAssetKey, float duration)
		{
			BoardAnimationEffect effect = MakeOn<BoardAnimationEffect>("BoardAnimationEffect", slot.transform.position, duration);
			effect._effectName = AssetRegistry.Instance.GetAssetName(effectAssetKey);
			return effect;
		}

		protected override void OnAnimationStart()
		{
			if (!string.IsNullOrEmpty(_effectName)) {
				PrefabLoader.InstantiateOnObject(gameObject, _effectName, null);
			}
		}

		protected override void OnAnimationEnd()
		{
			Destroy();
		}
	}
}
