namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// What made the client buy all the parts at once.
    /// </summary>
    public enum BuyAllItemsChangeEventSource
    {
        UNKNOWN = 0,
        UPGRADE,
    }
}
