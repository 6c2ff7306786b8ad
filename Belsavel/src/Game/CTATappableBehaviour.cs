/*
 * Makes the loaded CTA tappable. The delegate is stored before loading, and setup adds a
 * TappableObject and a responder carrying that delegate.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.InputHandling;

namespace Belsavel.Game
{
	public class CTATappableBehaviour : CTABehaviour 
	{
		ICTATap _tapDelegate;
		public float tapDetectionSize = 0.4f;

		public void ShowTappableCTAForState(string stateName, ICTATap del)
		{
			_tapDelegate = del;
			this.ShowCTAForState(stateName);
		}

		public override void SetUpCTAGameObject(GameObject ctaObject)
		{
			base.SetUpCTAGameObject(ctaObject);
            _ctaObject.GetOrAddComponent<TappableObject>();

			// set up proper detection size and position
			var col = _ctaObject.GetComponent<BoxCollider>();
			// With the default 0.4, the box is 0.4 on each side and centred 0.4 above the pivot.
			col.size = Vector3.one * tapDetectionSize;
			col.center = Vector3.up * tapDetectionSize;


			var responder = ctaObject.GetOrAddComponent<CTATapResponder>();
			responder.OnTapDelegate = _tapDelegate;

		}
	}
}
