namespace Belsavel.CellBoard
{
    /// <summary>
    /// A collectable shown by a DooberController. The controller sets itself as Controller on
    /// Add, sets CollectionDelay (seconds) before OnCollect, and drives visibility and highlight.
    /// </summary>
    public interface IDoober
    {
        DooberController Controller { get; set; }
        float CollectionDelay { get; set; }
        bool IsVisible { get; set; }
        void Highlight(bool highlight);
        void OnCollect();
        void Clear();
    }
}
