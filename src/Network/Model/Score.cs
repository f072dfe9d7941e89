namespace Network.Model
{
    public class Score
    {
        /// <summary>
        /// Stored in hundredths; LeaderBoard shows Value / 100.
        /// </summary>
        public int Value { get; set; }
    }
}
