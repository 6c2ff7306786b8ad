/*
 * Turns the server's display notices into shown views. It runs once at Start and again whenever
 * the "DisplayNotices" context key changes. Each notice that implements INoticeMessage has its
 * named controller class built by reflection, given the message and queued for background
 * presentation. Each time it runs, it goes through the whole list again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core.GameContext;
using Belsavel.UI;

namespace Belsavel.DisplayNotice
{
    public class NoticeManager : MonoBehaviour
    {
        private void Start()
        {
            // Subscribing before the first pass means a context update is not missed if it arrives
            // after Start.
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
            ProcessDisplayNotices ();
        }

        private void OnDestroy()
        {
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
        }

        private void HandleOnGameContextUpdated (Dictionary<string, object> updatedKeys)
        {
            if (updatedKeys.ContainsKey ("DisplayNotices"))
            {
                ProcessDisplayNotices ();
            }
        }

        private void ProcessDisplayNotices()
        {
            var displayNotices = Singleton<DisplayNotices>.Instance.Notices;

            if (displayNotices == null)
            {
                return;
            }

            // Entries that are not INoticeMessage are skipped without a log.
            foreach (var notice in displayNotices)
            {
                var displayNoticeMessage = notice as INoticeMessage;

                if (displayNoticeMessage != null)
                {
                    // Each notice gets its own try so one failure does not stop the rest. A null
                    // or unknown class name, or a class that is not an INoticeViewController,
                    // throws here and is only logged.
                    try {
                        Type type = Type.GetType(displayNoticeMessage.ControllerNamespaceAndClassName);
                        var noticeViewController = Activator.CreateInstance(type) as INoticeViewController;
                        noticeViewController.SetNoticeMessage(displayNoticeMessage);
                        noticeViewController.Present(ViewPresentation.Background);
                    }
                    catch {
                        Debug.Log("Notice Failed to Activate");
                    }
                }
            }
        }
    }
}
