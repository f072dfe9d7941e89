namespace Network.Model
{
    /// <summary>
    /// The honour periods HonorsController shows: the week panel and the month panel.
    /// </summary>
    public enum AchievementType
    {
        Week,
        Month
    }
}
