namespace Belsavel.CellBoard.NPCs
{
    /// <summary>
    /// A citizen of the board (one of BoardMessage.citizens): an NPC whose walking is left to the
    /// states of its Animator.
    /// </summary>
    public class Citizen : NPC
    {
    }
}
