/*
 * Animator state behaviour that plays a configured sound effect through AudioController when its
 * state is entered and again when it is exited.
 */
using UnityEngine;
using UnityEngine.Audio;

using Belsavel.Audio;

public class AudioPlaySFXOnStateChange : StateMachineBehaviour
{
    #region Attributes
    
    public string enterStateClipName;
    public string exitStateClipName;
    #endregion // Attributes

    #region Unity
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Only null is filtered here. An empty name still reaches PlaySFX, which ignores empty
        // names.
        if ( null != enterStateClipName )
        {
            AudioController.Instance.PlaySFX(enterStateClipName);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if ( null != exitStateClipName )
        {
            AudioController.Instance.PlaySFX(exitStateClipName);
        }
    }
    #endregion // Unity
}
