/*
 * Holds the grid size and pair timeout for a board. Setting Difficulty fills all three from fixed
 * values, and the Rows and Columns setters keep the card count even so every card has a partner.
 * Each change raises PropertyChanged.
 */
using System.ComponentModel;

namespace MemorySpeed
{
    public class Settings : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public const string RowsPropertyName = "Rows";
        public const string ColumnsPropertyName = "Columns";
        public const string PairMatchTimeOutPropertyName = "PairMatchTimeOut";
        public const string DifficultyPropertyName = "Difficulty";
        private const int _defaultRows = 4;
        private const int _defaultColumns = 5;
        private const int _defaultPairMatchTimeOut = 20;
        private const Difficulty _defaultDifficulty = Difficulty.Easy;
        private int _rows;
        private int _columns;
        private int _pairMatchTimeOut;
        private Difficulty _difficulty;

        public int Rows
        {
            get
            {
                return _rows;
            }
            set
            {
                _rows = value;
                // An odd card count gets one more column: 5 rows over 5 columns gives 25, so
                // Columns becomes 6 and the count 30, which the Columns setter finds even and
                // leaves alone.
                if (((_rows * Columns) % 2) != 0)
                {
                    Columns += 1;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(RowsPropertyName));
            }
        }

        public int Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                _columns = value;
                if (((Rows * _columns) % 2) != 0)
                {
                    Rows += 1;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(ColumnsPropertyName));
            }
        }

        public int PairMatchTimeOut
        {
            get
            {
                return _pairMatchTimeOut;
            }
            set
            {
                _pairMatchTimeOut = value;
                OnPropertyChanged(new PropertyChangedEventArgs(PairMatchTimeOutPropertyName));
            }
        }

        public Difficulty Difficulty
        {
            get 
            { 
                return _difficulty; 
            }
            set 
            { 
                // Rows is set before Columns, so the old column count can bump it: from Hard (7
                // columns) to Normal, Rows 5 gives 35 and Columns becomes 8, then setting 6 leaves
                // 30. Final sizes are 4 by 5, 5 by 6 and 6 by 7, that is 10, 15 and 21 pairs, with
                // timeouts of 20, 40 and 80 seconds.
                _difficulty = value;
                switch (value)
                {
                    case Difficulty.Easy:
                        Rows = _defaultRows;
                        Columns = _defaultColumns;
                        PairMatchTimeOut = _defaultPairMatchTimeOut;
                        break;
                    case Difficulty.Normal:
                        Rows = 5;
                        Columns = 6;
                        PairMatchTimeOut = _defaultPairMatchTimeOut * 2;
                        break;
                    case Difficulty.Hard:
                        Rows = 6;
                        Columns = 7;
                        PairMatchTimeOut = _defaultPairMatchTimeOut * 4;
                        break;
                }
                OnPropertyChanged(new PropertyChangedEventArgs(DifficultyPropertyName));
            }
        }

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
