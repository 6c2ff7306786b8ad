namespace Belsavel.Quests
{
    /// <summary>
    /// Order of the visible quest list: guided quests first, then tutorial quests, then by
    /// DisplayOrderFlag (lower first), then the most recently touched, then by id.
    /// </summary>
    public static class QuestInterfaceComparer
    {
        public static int QuestInterfaceCompare(IQuest a, IQuest b)
        {
            if (a.IsGuided != b.IsGuided)
            {
                return a.IsGuided ? -1 : 1;
            }
            if (a.IsTutorial != b.IsTutorial)
            {
                return a.IsTutorial ? -1 : 1;
            }
            if (a.DisplayOrderFlag != b.DisplayOrderFlag)
            {
                return a.DisplayOrderFlag.CompareTo(b.DisplayOrderFlag);
            }
            if (a.LastTouchedTime != b.LastTouchedTime)
            {
                return b.LastTouchedTime.CompareTo(a.LastTouchedTime);
            }
            return a.Id.CompareTo(b.Id);
        }
    }
}
