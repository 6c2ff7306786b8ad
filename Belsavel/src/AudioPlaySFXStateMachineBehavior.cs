/*
 * On entering the animator state, plays clipName as a sound effect through AudioController; a null
 * or empty clipName plays nothing.
 */
using UnityEngine;
using UnityEngine.Serialization;
using Belsavel.Audio;

public class AudioPlaySFXStateMachineBehavior : StateMachineBehaviour
{
    public string clipName = null;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!string.IsNullOrEmpty(clipName))
        {
            AudioController.Instance.PlaySFX(clipName, 1.0f, 0.0f);
        }
    }
}
