namespace Belsavel.CellBoard
{
    /// <summary>
    /// The build timer of one cell. Times are in seconds; FertilizeBuilding returns whether the
    /// build was finished.
    /// </summary>
    public interface ICellBuildingModel
    {
        string BuildingItemName { get; }
        string BuildingItemImageName { get; }
        long MatureTime { get; }
        long BuildStartTime { get; }
        long TimeLeft { get; }
        long Maturity { get; }
        long TimeElapsed { get; }
        int FertilizeCost { get; }
        bool IsBuilding { get; }
        bool FertilizeBuilding();
    }
}
