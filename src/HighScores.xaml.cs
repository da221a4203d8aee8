using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace MemorySpeed
{
    public partial class HighScores : PhoneApplicationPage
    {
        // Constructor
        public HighScores()
        {
            InitializeComponent();

            // Statistics keeps its values in isolated storage, so a new one reads what Board stored.
            Statistics statistics = new Statistics();
            easyScore.Text = Score(statistics.BeginnerPlayed, statistics.BeginnerWon, statistics.BeginnerTime, statistics.BeginnerTurns);
            normalScore.Text = Score(statistics.IntermediatePlayed, statistics.IntermediateWon, statistics.IntermediateTime, statistics.IntermediateTurns);
            hardScore.Text = Score(statistics.AdvancedPlayed, statistics.AdvancedWon, statistics.AdvancedTime, statistics.AdvancedTurns);
        }

        /// <summary>
        /// Games played and won, then the best time in seconds with that game's turns; a level with
        /// no win yet still holds TimeSpan.MaxValue and shows no best time.
        /// </summary>
        private static string Score(int played, int won, TimeSpan time, int turns)
        {
            string score = string.Format("Played: {0}\nWon: {1}", played, won);
            if (time != TimeSpan.MaxValue)
            {
                score += string.Format("\nBest time: {0} seconds\nTurns: {1}", time.TotalSeconds, turns);
            }
            return score;
        }
    }
}
