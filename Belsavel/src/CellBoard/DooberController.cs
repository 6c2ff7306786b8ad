/*
 * Keeps an ordered list of doobers with the newest at the end, and decides which of them are
 * visible and which one is collected. Add, Collect and CollectAll each rerun RefreshVisibility,
 * which shows only the newest maxDoobersShown entries. CollectAll empties the list and gives each
 * doober a growing collection delay.
 */
namespace Belsavel.CellBoard
{
using System;
using UnityEngine;
using System.Collections.Generic;

public class DooberController
{
    public bool collectFromTop;
    public int maxDoobersShown;
    public float dooberCollectionDelay;

    private List<IDoober> _doobers = new List<IDoober>();

    public void Add(IDoober doober)
    {
        // Duplicates are ignored, so each doober sits in the list at most once and gets Controller
        // set once.
        if (_doobers.Contains(doober)) return;
        doober.Controller = this;
        _doobers.Add(doober);
        RefreshVisibility();
    }
    
    public void Collect(IDoober doober)
    {
        if (!_doobers.Contains(doober)) return;
        if (collectFromTop)
        {
            // With collectFromTop, the passed doober only has to be in the list; the newest entry
            // is the one removed and collected.
            doober = _doobers[_doobers.Count - 1];
        }
        _doobers.Remove(doober);
        doober.CollectionDelay = 0;
        doober.OnCollect();
        RefreshVisibility();
    }
    
    public void CollectAll()
    {
        float targetDelay = 0;
        while (_doobers.Count > 0)
        {
            IDoober d = collectFromTop ? _doobers[_doobers.Count - 1] : _doobers[0];
            // The delay is added before it is assigned, so with dooberCollectionDelay 0.2 and
            // three doobers the delays are 0.2, 0.4 and 0.6, never zero.
            targetDelay += dooberCollectionDelay;
            _doobers.Remove(d);
            d.CollectionDelay = targetDelay;
            d.OnCollect();
            RefreshVisibility();
        }
    }
    
    public void ClearAll()
    {
        for (int i = 0; i < _doobers.Count; ++i)
        {
            IDoober d = _doobers[i];
            d.Clear();
        }
        // Neither visibility nor each doober's Controller is touched here; the doobers are only
        // told to clear.
        _doobers.Clear();
    }
    public void Show()
    {
        RefreshVisibility();
    }

    public void Hide()
    {
        for (int i = 0; i < _doobers.Count; ++i)
        {
            IDoober d = _doobers[i];
            if (!d.IsVisible) continue;
            d.IsVisible = false;
        }
    }
    void RefreshVisibility()
    {
        // A maxDoobersShown of 0 leaves every doober's visibility and highlight as it is.
        if (maxDoobersShown == 0)
            return;
        bool first = true;
        for (int i = 0; i < _doobers.Count; ++i)
        {
            // Walks from newest to oldest, so i counts from the end. With 5 doobers and
            // maxDoobersShown 2, indexes 4 and 3 are shown, 0 to 2 are hidden, and only index 4
            // can be highlighted.
            IDoober d = _doobers[_doobers.Count -1 -i];
            if (i < maxDoobersShown)
            {
                // show only as many doobers as configured
                if (!d.IsVisible)
                {
                    d.IsVisible = true;
                }
                // and highlight the top one if this is collected from top
                d.Highlight(first && collectFromTop);
            }
            else
            {
                // hide the others
                if (d.IsVisible)
                {
                    d.IsVisible = false;
                }
            }
            first = false;
        }
    }

}
}
