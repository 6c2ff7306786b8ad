/*
 * Pauses and resumes NPC navigation for the whole game according to which game mode is about to
 * start. The inspector lists the game mode types that pause navigation. After deserialization that
 * list becomes a set, and each WillEnterGameMode notice is checked against it. The pause flag and
 * the events are static, so every NPC sees the same state.
 */
using System;
using System.Collections.Generic;
using Belsavel.GameModes;
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
	public class NPCEventManager : MonoBehaviour, ISerializationCallbackReceiver
	{
	    [TypeReferences.ClassExtends(typeof(GameMode))]
	    [SerializeField]
	    private TypeReferences.ClassTypeReference[] pauseNavigationOnEnteringGameModes;

	    private HashSet<Type> _setOfGameModeTypesThatPauseNavigation;

	    /// <summary>
	    /// Raised before IsNavigationPaused changes, so handlers still read the previous state.
	    /// </summary>
	    public static event Action NPCNavigationPaused = delegate {};
        public static event Action NPCNavigationResumed = delegate {};
        public static bool IsNavigationPaused { get; private set; }

        public static void PauseNavigation()
        {
            NPCNavigationPaused();
            IsNavigationPaused = true;
        }

        public static void ResumeNavigation()
        {
            NPCNavigationResumed();
            IsNavigationPaused = false;
        }

	    private void Awake()
	    {
	        GameModeManager.WillEnterGameMode += HandleWillEnterGameMode;
	    }

	    private void OnDestroy()
	    {
	        GameModeManager.WillEnterGameMode -= HandleWillEnterGameMode;
	    }

	    /// <summary>
	    /// Acts only on a change of state: entering a pausing mode while running pauses, and
	    /// entering any other mode while paused resumes. Entering a mode of the kind already in
	    /// effect does nothing.
	    /// </summary>
	    private void HandleWillEnterGameMode(Type gameMode)
	    {
	        var pauseNavigationInThisGameMode = _setOfGameModeTypesThatPauseNavigation.Contains(gameMode);

	        if(!IsNavigationPaused && pauseNavigationInThisGameMode)
	            PauseNavigation();

	        if(IsNavigationPaused && !pauseNavigationInThisGameMode)
	            ResumeNavigation();
	    }

	    // ISerializationCallbackReceiver

	    public void OnBeforeSerialize()
	    {
	        // Nothing special to do.
	    }

	    /// <summary>
	    /// Rebuilt on each deserialization so the set matches the inspector list; null entries and
	    /// NullGameMode are skipped.
	    /// </summary>
	    public void OnAfterDeserialize()
	    {
	        _setOfGameModeTypesThatPauseNavigation = new HashSet<Type>();

	        foreach(var typeReference in pauseNavigationOnEnteringGameModes)
	        {
	            if(typeReference == null)
	                continue;

	            if(typeReference.Type == typeof(NullGameMode))
	                continue;

	            _setOfGameModeTypesThatPauseNavigation.Add(typeReference.Type);
	        }
	    }
	}
}
