namespace Belsavel.CellBoard
{
    /// <summary>
    /// Wraps the base expansion message.
    /// </summary>
    public interface IExpansionMessage
    {
        ExpansionMessage BaseExpansion { get; }
    }
}
