/*
 * Holds one expansion's static message and the player's progress record, which is read from the
 * datasource at construction, and derives timing, unlock state and fertilize cost from them. A
 * null record means not started: MatureTime is then long.MaxValue and the timer is unfinished.
 * AddUserExpansion creates a record with matureTime set to now plus maturity, stores it in the
 * datasource, queues a change event and broadcasts a block event. Fertilizing checks cost and
 * funds, queues a change event, spends favor points and fertilizes the record. Subclasses fill in
 * the virtual hooks.
 */
namespace Belsavel.Expansion
{
using System.Collections.Generic;

using UnityEngine;
using IDictionary = System.Collections.IDictionary;
using DictionaryEntry = System.Collections.DictionaryEntry;

using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.CellBoard;
using Belsavel.CellBoard.ChangeEvents;
using Belsavel.Items;
using Belsavel.Events;
using Belsavel.Currency;

public class ExpansionModel
{
    protected UserExpansionMessage _userExpansion;
    protected IExpansionMessage _expansionMessage;
    protected IExpansionFeatureDatasource _datasource;

    public ExpansionModel(IExpansionMessage expansionMessage, IExpansionFeatureDatasource datasource)
    {
        _expansionMessage = expansionMessage;
        _datasource = datasource;
        // The record may be null; each member below either checks for that or goes through
        // MatureTime, which handles it.
        _userExpansion = datasource.UserExpansion(expansionMessage.BaseExpansion.expansionId);
    }

    public UserExpansionMessage UserExpansion { get { return _userExpansion; } }

    public virtual void CleanUp()
    {
    }

    public ExpansionMessage ExpansionMessage { get { return _expansionMessage.BaseExpansion; } }
    public int ExpansionId { get { return _expansionMessage.BaseExpansion.expansionId; } }
    
    public long MatureTime
    {
        get
        {
            // Returning long.MaxValue makes an unstarted expansion look endlessly far from
            // maturing.
            if (_userExpansion == null) { return long.MaxValue; }
            
            return _userExpansion.matureTime;
        }
    }
    /// <summary>
    /// The start time is derived, not stored. With maturity 3600 and matureTime 4600, the start is
    /// 1000; at now 2800, TimeElapsed is 1800 and TimeLeft is 1800.
    /// </summary>
    public long ExpansionStartTime { get { return MatureTime - Maturity; } }
    public long TimeLeft { get { return MatureTime - TimeUtils.Now; } }
    public long Maturity { get { return _expansionMessage.BaseExpansion.maturity; } }
    public long TimeElapsed { get { return TimeUtils.Now - ExpansionStartTime; } }
    
    public int FertilizeCost
    {
        get
        {
            int baseCost = _expansionMessage.BaseExpansion.fertilizeCost;

            // If baseCost is 0, the prorated cost is 0 because it is free
            if (baseCost > 0)
            {
                // The base cost is scaled by total maturity and time left, with both cast from
                // long to int.
                baseCost = CurrencyConverterFactory.GetFactory().ProratedFertilizeCost(
                    (int)Maturity, baseCost, (int)TimeLeft, 1);
            }
            return baseCost;
        }
    } // favor points cost

    public bool ExpansionUnlocked
    {
        get
        {
            // Both the unlock key and an existing record are required; an unlocked but unstarted
            // expansion reports false.
            bool isUnlocked = UserInfo.Instance.HasUnlockedItem(_expansionMessage.BaseExpansion.ExpansionKey);
            bool hasUserExpansion = _userExpansion != null;
            return isUnlocked && hasUserExpansion;
        }
    }
    public bool IsExpansionTimerFinished { get { return _userExpansion != null && _userExpansion.IsMature; } }

    public int NumUserExpansions { get { return _datasource.NumUserExpansions(); } }

    public virtual bool CanStartUserExpansion()
    {
        // Only one record is allowed, so once a record exists the expansion cannot be started
        // again.
        if (_userExpansion != null) { return false; }
        return true;
    }
    public virtual void StartUserExpansion()
    {
    }

    protected void AddUserExpansion()
    {
        // ExpansionMessage here is the property, which returns BaseExpansion.
        long maturity = ExpansionMessage.maturity;
        long matureTime = maturity + TimeUtils.Now;

        _userExpansion = new UserExpansionMessage(ExpansionId, matureTime);
        // The hook runs before the record reaches the datasource and events, so a subclass can
        // fill fields that they then see.
        SetupNewUserExpansion(_userExpansion);

        _datasource.AddUserExpansion(_userExpansion);

        var changeEvent = new AddExpansionChangeEventMessage(ExpansionId, false);
        ChangeEventController.Instance.AddChangeEvent(changeEvent);

        EventManager.BroadcastEvent(new ExpandBlockEvent(ExpansionId));
    }
    protected virtual void SetupNewUserExpansion(UserExpansionMessage newUserExpansion) {}

    protected virtual bool CanFertilizeExpansion()
    {
        // A missing record or one that refuses fertilizing ends the check before any cost is
        // computed.
        if(_userExpansion == null || !_userExpansion.CanFertilize)
        {
            return false;
        }

        // If the expansion has no fertilize cost, it is because this expansion should not normally be fertilized
        // But under certain cases (ie, expansions nature pile use 1-2 favor point fertilize option) _EXPANSION fertilize might be called
        // But we don't actually want to fertilize if we don't have any fertilize cost
        if (FertilizeCost <= 0)
        {
            return false;
        }

        // check if there is enough favor points
        if (!CurrencyManager.Instance.CheckIfUserCanAfford(FertilizeCost, CurrencyManager.CurrencyType.FAVORPOINTS))
        {
            return false;
        }

        return true;
    }

    protected void SendFertilizeExpansionChangeEventMessage()
    {
        // FertilizeCost is recomputed here from the current TimeLeft.
        FertilizeExpansionChangeEventMessage changeEvent = new FertilizeExpansionChangeEventMessage(ExpansionId, FertilizeCost);
        ChangeEventController.Instance.AddChangeEvent(changeEvent);
    }

    public virtual bool FertilizeExpansion()
    {
        if (!CanFertilizeExpansion())
        {
            return false;
        }

        // Sending changeEvent will subtract local currency based
        // on the costs returned by the server.
        // (Must be called before _userExpansion.Fertilize())
        SendFertilizeExpansionChangeEventMessage();

        // Spend fertilize currency
        CurrencyManager.Instance.SpendCurrency(FertilizeCost, CurrencyManager.CurrencyType.FAVORPOINTS);

        // Fertilize expansion
        _userExpansion.Fertilize();

        return true;
    }
}
}
