/*
 * Drives one expansion on the board through an Animator state machine, and passes timing and cost
 * through to ExpansionModel. Setup must run first. It stores the id and listener, builds the
 * model, gives the object a copy of the controller loaded from Resources, and hands every
 * ExpansionStateMachineBehaviour a reference back to this component. It then seeds the
 * ExpansionUnlocked and ExpansionTimerFinished parameters. Starting and fertilizing go through the
 * model and listener, then set those parameters so the state machine can move on.
 */
namespace Belsavel.Expansion
{
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using IDictionary = System.Collections.IDictionary;
using DictionaryEntry = System.Collections.DictionaryEntry;
using Belsavel.Core;
using Belsavel.Events;
using Belsavel.InputHandling;
using Belsavel.CellBoard;
using Belsavel.Currency;
using Belsavel.Items;

public class ExpansionBehaviour : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the animator's base layer, which is where the "Base Layer." state hashes below
    /// live.
    /// </summary>
    protected const int kExpandStateLayer = 0;

    public Action OnSelected = () => {};
    [SerializeField]
    protected Animator _animator;
    protected int _expansionId;

    public ExpansionModel ExpansionModel;

    protected IExpansionFeatureListener _listener;

    protected virtual string AnimatorControllerName
    {
        get { return "ExpansionStateMachine"; }
    }

    /// <summary>
    /// These are full-path hashes, matched against fullPathHash, so the layer name is part of each
    /// key.
    /// </summary>
    protected static int kIdleState = Animator.StringToHash("Base Layer.Idle");
    protected static int kExpandingState = Animator.StringToHash("Base Layer.Expanding");
    protected static int kReadyToCleanupState = Animator.StringToHash("Base Layer.Cleanup");

    /// <summary>
    /// These properties read ExpansionModel directly, so they need Setup to have run.
    /// </summary>
    public long TimeElapsed { get { return ExpansionModel.TimeElapsed; } }
    public long Maturity { get { return ExpansionModel.Maturity; } }
    public long TimeLeft { get { return ExpansionModel.TimeLeft; } }
    public int FertilizeCost { get { return ExpansionModel.FertilizeCost; } }
    public bool IsExpansionTimerFinished { get { return ExpansionModel.IsExpansionTimerFinished; } }
 
    protected UserExpansionMessage UserExpansion { get { return ExpansionModel == null ? null : ExpansionModel.UserExpansion; } }
    /// <summary>
    /// This is looked up from the shared list on every read, so it reflects the list's current
    /// data.
    /// </summary>
    protected IExpansionMessage ExpansionMessage { get { return SharedExpansionList.Instance.GetExpansionById(_expansionId); } }
 
    void Awake()
    {
    }
    void OnDestroy()
    {
        // Both steps need Setup to have run, since the model and animator come from it.
        ExpansionModel.CleanUp();
        CleanupStateMachine();
    }

    public virtual void Setup(int expansionId, IExpansionFeatureDatasource datasource, IExpansionFeatureListener listener)
    {
        _expansionId = expansionId;
        _listener = listener;

        LoadExpansionModel(datasource);

        _animator = gameObject.GetOrAddComponent<Animator>();
        // If no controller with this name loads, Instantiate receives null and throws.
        _animator.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>(AnimatorControllerName));
        ExpansionStateMachineBehaviour[] behaviours = _animator.GetBehaviours<ExpansionStateMachineBehaviour>();
        foreach (var behaviour in behaviours)
        {
            behaviour.ExpansionBehaviour = this;
        }

        // Both parameters start from the model, so an expansion that is already unlocked or
        // matured begins with matching animator values.
        _animator.SetBool("ExpansionUnlocked", ExpansionModel.ExpansionUnlocked);
        _animator.SetBool("ExpansionTimerFinished", ExpansionModel.IsExpansionTimerFinished);
    }

    protected virtual void LoadExpansionModel(IExpansionFeatureDatasource datasource)
    {
        ExpansionModel = new ExpansionModel(ExpansionMessage, datasource);
    }
    
    void CleanupStateMachine()
    {
        gameObject.RemoveComponent<Animator>();
    }

    public bool IsCurrentState(int stateHash)
    {
        return _animator.GetCurrentAnimatorStateInfo(kExpandStateLayer).fullPathHash == stateHash;
    }
    public bool IsIdle()
    {
        return IsCurrentState(kIdleState);
    }
    public bool IsExpanding()
    {
        return IsCurrentState(kExpandingState);
    }
    public bool IsReadyToCleanup()
    {
        return IsCurrentState(kReadyToCleanupState);
    }

    public bool StartExpansion()
    {
        if (!ExpansionModel.CanStartUserExpansion())
        {
            // A refusal by the model also clears the selection; a refusal by the listener below
            // leaves both selection and model unchanged.
            SelectionManager.Instance.Deselect();
            return false;
        }

        if (!_listener.StartUserExpansion(_expansionId))
        {
            return false;
        }

        // The model is changed only after the listener accepts. The base
        // ExpansionModel.StartUserExpansion is empty, so a subclass model supplies that step.
        ExpansionModel.StartUserExpansion();
        _animator.SetBool("ExpansionUnlocked", true);
        
        return true;
    }
    /// <summary>
    /// Hands the expansion, once over, to the listener, which adds it to the board.
    /// </summary>
    public void FinishExpansion()
    {
        // The second argument is always 0 from this method.
        _listener.FinishUserExpansion(_expansionId, 0);
    }
    public void FinishExpansionTimer()
    {
        _animator.SetBool("ExpansionTimerFinished", true);
    }
    public virtual bool ExpansionFertilize()
    {
        bool success = ExpansionModel.FertilizeExpansion();
        // The timer parameter changes only when fertilizing succeeded, so a failed attempt leaves
        // the state machine as it was.
        if (success) { FinishExpansionTimer(); }

        return success;
    }
}
}
