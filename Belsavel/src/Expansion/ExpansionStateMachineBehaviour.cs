namespace Belsavel.Expansion
{
using UnityEngine;

public abstract class ExpansionStateMachineBehaviour : StateMachineBehaviour
{
    // Inject this when the animator is created
    public ExpansionBehaviour ExpansionBehaviour { get; set; }
}
}
