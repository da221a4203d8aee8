using Xunit;

namespace MemorySpeed.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Board's deal and match display time come from the level chosen on the main menu.
        /// </summary>
        [Theory]
        [InlineData(Difficulty.Easy, 4, 5, 20)]
        [InlineData(Difficulty.Normal, 5, 6, 40)]
        [InlineData(Difficulty.Hard, 6, 7, 80)]
        public void DifficultySetsBoardAndDisplayTime(Difficulty difficulty, int rows, int columns, int pairMatchTimeOut)
        {
            Settings settings = new Settings();

            settings.Difficulty = difficulty;

            Assert.Equal(rows, settings.Rows);
            Assert.Equal(columns, settings.Columns);
            Assert.Equal(pairMatchTimeOut, settings.PairMatchTimeOut);
        }

        /// <summary>
        /// An odd card count leaves a card with no partner, so each setter grows the other side.
        /// </summary>
        [Fact]
        public void OddCardCountGrowsTheOtherSide()
        {
            Settings rowsLast = new Settings { Columns = 5 };
            rowsLast.Rows = 3;
            Settings columnsLast = new Settings { Rows = 3 };
            columnsLast.Columns = 5;

            Assert.Equal(new[] { 3, 6 }, new[] { rowsLast.Rows, rowsLast.Columns });
            Assert.Equal(new[] { 4, 5 }, new[] { columnsLast.Rows, columnsLast.Columns });
        }
    }
}
