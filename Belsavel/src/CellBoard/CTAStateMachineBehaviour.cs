using UnityEngine;
using Belsavel.Core;
using Belsavel.CellBoard;

namespace Belsavel.CellBoard
{
	// use me to instantiate ctas in your animations statemachine
	public class CTAStateMachineBehaviour : StateMachineBehaviour {
		public string ctaStateName = string.Empty;
		public bool shouldLookForAnchor = false;
		public Vector3 ctaOffset = Vector3.zero;
		CTABehaviour _cta;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			if (string.IsNullOrEmpty(ctaStateName))
			{
				// With no name set, the class name serves as the state key.
				ctaStateName = this.GetType().Name;			
			}

			// create new child to be ready for cta addition (will be replaced by the cta when loaded)
			// reuse the child from an earlier entry if it still exists
			if (_cta == null)
			{
				var child = animator.transform.AddChild("CTA");
				_cta = child.gameObject.GetOrAddComponent<CTABehaviour>();
			}
			else
			{
				_cta.transform.localPosition = Vector3.zero;
			}
			_cta.ShowCTAForState(ctaStateName);

            if (shouldLookForAnchor)
            {
                SetCTAPosition(_cta.transform, animator.gameObject);
            }

			// The offset is added after anchoring, so it applies on top of the anchor position.
			_cta.transform.localPosition += ctaOffset;
		
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			// remove cta
			if (_cta != null)
			{
				_cta.HideCTA();
			}

		}

        void SetCTAPosition(Transform ctaTransform, GameObject baseParent)
        {
            if (baseParent == null)
            {
                return;
            }

            // Only the first TransformHolder found under the animator is used.
            var pointAtlocation = baseParent.GetComponentInChildren<TransformHolder>();
            if (pointAtlocation == null)
            {
                return;
            }
            ctaTransform.position = pointAtlocation.transformRef.position;
        }
	}
}
