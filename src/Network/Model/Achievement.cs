/*
 * Holds one honour entry: its rank, week or month period, and a count.
 */
namespace Network.Model
{
    public class Achievement
    {
        public int Rank { get; set; }

        public AchievementType Type { get; set; }

        public long Count { get; set; }
    }
}
