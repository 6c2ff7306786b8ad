/*
 * Singleton that refuses to start a tutorial while another is playing, resumes a tutorial from its
 * saved step when progress exists, and records each step, completion or skip both locally and as
 * flushed change events. InitGameContextModel must run before any play or progress call, since it
 * creates the two nested models everything else uses. The tutorial list is rebuilt whenever a game
 * context update includes its key.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using UnityEngine;

namespace Belsavel.Tutorials
{
	public class TutorialManager : Singleton<TutorialManager>, IGameContextModel
	{
		/// <summary>
		/// A NullTutorial stands in whenever no tutorial is active, so calls on _currentTutorial
		/// need no null checks.
		/// </summary>
		private ITutorial _currentTutorial = new NullTutorial();
		
		private TutorialListModel _tutorialListModel;
		private UserProgressMapModel _userProgressMapModel;

		/// <summary>
		/// Only blocks new tutorials in CanPlayTutorial; one already playing is not stopped.
		/// </summary>
		public bool disableTutorials = false;
        /// <summary>
        /// Starts with an empty handler so raising it without subscribers cannot throw.
        /// </summary>
        public static event Action<int> TutorialComplete = (int a) => { };

		public bool PlayTutorial(int tutorialId)
		{
			if (!CanPlayTutorial(tutorialId))
				return false;

			_currentTutorial = _tutorialListModel.LoadById (tutorialId);
			// Listeners go on before Play or PlayFromStep, so step events raised while starting
			// are saved.
			AddListeners();

			// Example: if the saved entry for tutorial 4 is in progress at step 3, PlayFromStep(3)
			// resumes it; otherwise Play() is called and true is returned.
			if (_userProgressMapModel.IsUserInTutorial(tutorialId))
			{
				int stepId = _userProgressMapModel.StepIdForTutorial(tutorialId);
				// If PlayFromStep fails the result is false, but the tutorial stays current with
				// its listeners attached.
				return _currentTutorial.PlayFromStep(stepId);
			}
			else
			{
				_currentTutorial.Play ();
				return true;
			}
		}

		/// <summary>
		/// Refuses when a tutorial is already playing, the id is unknown, the tutorial was
		/// completed or skipped, or tutorials are disabled.
		/// </summary>
		private bool CanPlayTutorial(int tutorialId)
		{
			// If we are in another tutorial get out
			if (this.IsUserInTutorial())
				return false;

			// If the tutorial does not exists
			if (!_tutorialListModel.TutorialExists(tutorialId))
				return false;

			// If we have already completed this tutorial (so we don't play it again)
			if (_userProgressMapModel.HasUserCompletedTutorial (tutorialId))
				return false;

			if (disableTutorials) 
			{
				return false;
			}

			return true;
		}

		public bool IsUserInTutorial()
		{
			return _currentTutorial.IsPlaying ();
		}

		private void AddListeners()
		{
			_currentTutorial.TutorialAdvancedToStep += HandleTutorialAdvancedToStep;
			_currentTutorial.TutorialComplete += HandleTutorialComplete;
			_currentTutorial.TutorialSkipped += HandleTutorialSkipped;
		}

		/// <summary>
		/// Must run while _currentTutorial is still the finishing tutorial, which is why both
		/// handlers call it before swapping in a NullTutorial.
		/// </summary>
		private void RemoveListeners()
		{
			_currentTutorial.TutorialAdvancedToStep -= HandleTutorialAdvancedToStep;
			_currentTutorial.TutorialComplete -= HandleTutorialComplete;
			_currentTutorial.TutorialSkipped -= HandleTutorialSkipped;
		}

		private void HandleTutorialAdvancedToStep(ITutorial tutorial, ITutorialStep step)
		{
			// Each step change is saved and flushed to the change event controller at once.
			_userProgressMapModel.UpdateTutorialProgress (tutorial.TutorialId, step.StepId);
		}

		private void HandleTutorialSkipped(ITutorial tutorial)
		{
			_userProgressMapModel.SetTutorialSkipped (tutorial.TutorialId);
			RemoveListeners ();
			_currentTutorial = new NullTutorial ();
		}

		private void HandleTutorialComplete(ITutorial tutorial)
		{
			_userProgressMapModel.SetTutorialComplete (tutorial.TutorialId);
			RemoveListeners ();
			_currentTutorial = new NullTutorial ();
            // Raised last, when the manager already holds a NullTutorial.
            TutorialComplete(tutorial.TutorialId);
		}

		/// <summary>
		/// Paired with the unsubscribe in OnDestroy so the static event stops calling this manager
		/// once it is destroyed.
		/// </summary>
		private void Awake()
		{
			GameContextController.OnGameContextUpdated += this.HandleOnGameContextUpdated;
		}

		protected override void OnDestroy()
		{
			GameContextController.OnGameContextUpdated -= this.HandleOnGameContextUpdated;
			base.OnDestroy ();
		}

		/// <summary>
		/// Creates one child object per nested model; each reads the game context key in its
		/// propertyName, is optional and uses the System cache type.
		/// </summary>
		public void InitGameContextModel(GameContextController gcController)
		{
			GameObject tutorialListObject = transform.AddChild ("TutorialList");
			this._tutorialListModel = tutorialListObject.AddComponent<TutorialListModel> ();
			_tutorialListModel.propertyName = "Tutorials";
			_tutorialListModel.optional = true;
			_tutorialListModel.cacheType = CacheDataType.System;
			_tutorialListModel.InitGameContextModel (gcController);

			GameObject userProgressObject = transform.AddChild ("TutorialUserProgress");
			_userProgressMapModel = userProgressObject.AddComponent<UserProgressMapModel> ();
			_userProgressMapModel.propertyName = "TutorialProgress";
			_userProgressMapModel.optional = true;
			_userProgressMapModel.cacheType = CacheDataType.System;
			_userProgressMapModel.InitGameContextModel (gcController);
		}

		private void HandleOnGameContextUpdated(Dictionary<string,object> updatedKeys)
		{
			// Only a change to the tutorial list triggers a rebuild; progress updates need nothing
			// here.
			if (updatedKeys.ContainsKey (this._tutorialListModel.propertyName)) 
			{
				this._tutorialListModel.ReloadTutorials();
			}
		}
		
#region Debug functions
		/// <summary>
		/// Saves the step as started first, which also sends a change event, so PlayTutorial finds
		/// it as saved progress; the usual play checks still apply.
		/// </summary>
		public void DebugPlayTutorial(int tutorialId, int stepId)
		{
			_userProgressMapModel.UpdateTutorialProgress(tutorialId, stepId);
			PlayTutorial(tutorialId);
		}

		public void DebugClearProgess()
		{
			// Clears only the local progress data; no change event is sent.
			_userProgressMapModel.ClearProgress ();
		}
		
		public void DebugSkipCurrentTutorial()
		{
			// Stopping raises the tutorial's skip handler, so its saved progress becomes Skipped and
			// the skip is sent to the server.
			_currentTutorial.Stop();
			_currentTutorial = new NullTutorial();
		}
#endregion

		/// <summary>
		/// Maps tutorial ids to tutorials built from the list message; the map stays empty until
		/// ReloadTutorials runs.
		/// </summary>
		private class TutorialListModel : GameContextModel<TutorialListMessage, TutorialListModel>
		{
			private Dictionary<int, Tutorial> _tutorialMap = new Dictionary<int, Tutorial>();
			private IEnumerable<TutorialMessage> TutorialList
			{
				get
				{
					// Missing data yields an empty sequence, so a reload leaves the map empty
					// instead of failing.
					if(Data == null || Data.values == null)
						return new TutorialMessage[0];
					
					return Data.values;
				}
			}
			
			public bool TutorialExists(int tutorialId)
			{
				return _tutorialMap.ContainsKey(tutorialId);
			}

			/// <summary>
			/// Returns the stored instance, so replaying an id reuses the same tutorial object
			/// until the next reload.
			/// </summary>
			public ITutorial LoadById(int tutorialId)
			{
				if (!TutorialExists (tutorialId))
					return new NullTutorial ();

				return _tutorialMap [tutorialId];
			}

			/// <summary>
			/// Two messages with the same TutorialId make Add throw, leaving only the tutorials
			/// added before it.
			/// </summary>
			public void ReloadTutorials()
			{
				_tutorialMap.Clear ();

				foreach (TutorialMessage tutMessage in TutorialList) 
				{
					Tutorial tut = tutMessage.MakeTutorial ();
					_tutorialMap.Add (tut.TutorialId, tut);
				}
			}
		}

		private class UserProgressMapModel : GameContextModel<UserTutorialProgressDictionaryMessage, UserProgressMapModel>
		{
			/// <summary>
			/// A missing entry yields a fresh message holding only the tutorial id; it is not
			/// stored until SaveProgress.
			/// </summary>
			private UserTutorialProgressMessage LoadById(int tutorialId)
			{
				if (Data == null || Data.data == null || !Data.data.ContainsKey(tutorialId))
				{
					UserTutorialProgressMessage tutMessage = new UserTutorialProgressMessage ();
					tutMessage.tutorialId = tutorialId;
					return tutMessage;
				}
				
				return Data.data [tutorialId];
			}
			
			private void SaveProgress(UserTutorialProgressMessage progressMessage)
			{
				// The progress entry is optional: without one from the server, the first save starts it.
				if (Data == null)
				{
					Data = new UserTutorialProgressDictionaryMessage ();
				}
				Data.data [progressMessage.tutorialId] = progressMessage;
			}
			
			public bool IsUserInTutorial(int tutorialId)
			{
				UserTutorialProgressMessage tutMessage = LoadById(tutorialId);
				return tutMessage.IsInProgress();
			}
			
			/// <summary>
			/// For a tutorial with no saved entry this is the stepId of a newly created message.
			/// </summary>
			public int StepIdForTutorial(int tutorialId)
			{
				UserTutorialProgressMessage tutMessage = LoadById(tutorialId);
				return tutMessage.stepId;
			}
			
			public bool HasUserCompletedTutorial(int tutorialId)
			{
				UserTutorialProgressMessage tutMessage = LoadById(tutorialId);
				return tutMessage.IsCompletedOrSkipped();
			}
			
			/// <summary>
			/// Every call flushes at once, so each step is sent without waiting for other change
			/// events.
			/// </summary>
			public void UpdateTutorialProgress(int tutorialId, int stepId)
			{
				UserTutorialProgressMessage tutMessage = LoadById(tutorialId);
				tutMessage.stepId = stepId;
				tutMessage.State = TutorialProgressState.Started;
				SaveProgress(tutMessage);
								
				TutorialProgressUpdatedChangeEventMessage changeEvent = new TutorialProgressUpdatedChangeEventMessage(tutorialId, stepId);
				Singleton<ChangeEventController>.Instance.AddChangeEvent(changeEvent);
				Singleton<ChangeEventController>.Instance.FlushChangeEvents();
			}
			
			public void SetTutorialComplete(int tutorialId)
			{
				UserTutorialProgressMessage tutMessage = LoadById(tutorialId);
				tutMessage.State = TutorialProgressState.Completed;
				SaveProgress(tutMessage);
				
				TutorialCompletedChangeEventMessage changeEvent = new TutorialCompletedChangeEventMessage(tutorialId);
				Singleton<ChangeEventController>.Instance.AddChangeEvent(changeEvent);
				Singleton<ChangeEventController>.Instance.FlushChangeEvents();
			}
			
			/// <summary>
			/// Stores state Skipped with the skipped event. HasUserCompletedTutorial reads
			/// completed-or-skipped from the same message.
			/// </summary>
			public void SetTutorialSkipped(int tutorialId)
			{
				UserTutorialProgressMessage tutMessage = LoadById(tutorialId);
				tutMessage.State = TutorialProgressState.Skipped;
				SaveProgress(tutMessage);
				
				TutorialSkippedChangeEventMessage changeEvent = new TutorialSkippedChangeEventMessage(tutorialId);
				Singleton<ChangeEventController>.Instance.AddChangeEvent(changeEvent);
				Singleton<ChangeEventController>.Instance.FlushChangeEvents();
			}
			
			public void ClearProgress()
			{
				Data.data.Clear ();
			}
		}
	}
}
