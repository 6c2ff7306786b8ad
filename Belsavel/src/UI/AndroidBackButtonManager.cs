/*
 * Sends the Escape key, which Unity also reports for the Android back button, only to the most
 * recently added subscriber of AndroidBackButtonPressedStack.
 */
using System;
using UnityEngine;

namespace Belsavel.UI
{
    public class AndroidBackButtonManager : Singleton<AndroidBackButtonManager>
    {
        /// <summary>
        /// Starting from an empty delegate keeps the invocation list from ever being empty, because
        /// removing subscribers never removes this one. Reading the last entry therefore stays in
        /// range.
        /// </summary>
        private Action _androidBackButtonPressedStack = delegate { };

        public event Action AndroidBackButtonPressedStack
        {
            add { _androidBackButtonPressedStack += value; }
            remove { _androidBackButtonPressedStack -= value; }
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                TriggerLatestBackButtonAction();
            }
        }

        private void TriggerLatestBackButtonAction()
        {
            var actionList = _androidBackButtonPressedStack.GetInvocationList();
            // Combined delegates are listed in the order they were added, so the last entry is the
            // newest subscriber and every earlier one is skipped.
            var topAction = actionList[actionList.Length - 1];
            topAction.DynamicInvoke();
        }
    }
}
