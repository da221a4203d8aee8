/*
 * Runs one memory game on a grid of face-down cards whose size and pair timeout come from
 * Settings, picked by the difficulty in the query string. Reset deals a board: ShuffleCards builds
 * grid rows, columns and cards from a shuffled list of paired values, and SetBoard places them and
 * starts the clock. Each tapped card reports to card_CardFlipped, which gathers two cards per
 * turn. A matched pair stays face up only until its own timer ticks, and a mismatch locks the
 * board for one second before both cards turn back. A win needs every card face up at once; it
 * updates Statistics and deals the next board.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using System.Collections.Generic;

namespace MemorySpeed
{
    public partial class Board : PhoneApplicationPage
    {
        /// <summary>
        /// Every card on the current board in row-major order; its count is the target CheckWin
        /// compares _pairs against.
        /// </summary>
        private List<Card> _cards = new List<Card>();
        /// <summary>
        /// First card of the turn in progress, or null when no card of the turn has been turned
        /// yet.
        /// </summary>
        private Card _cardA;
        /// <summary>
        /// Second card of a turn; it stays set only while a mismatched turn waits for _resetCards.
        /// </summary>
        private Card _cardB;
        /// <summary>
        /// One-second timer that turns a mismatched pair back face down; its tick handler stops it,
        /// so it fires once per start.
        /// </summary>
        private DispatcherTimer _resetCards = new DispatcherTimer();
        /// <summary>
        /// One timer per matched pair still face up, kept in the order the pairs were matched.
        /// </summary>
        private List<DispatcherTimer> _displayTimeOutTimers = new List<DispatcherTimer>();

        /// <summary>
        /// Cards of matched pairs still face up, two entries per pair in match order, so the first
        /// two entries are the oldest pair.
        /// </summary>
        private List<Card> _pairs = new List<Card>();
        private DateTime _startGameTime;
        /// <summary>
        /// SetBoard sets this and only Reset clears it, just before SetBoard sets it again, so once
        /// a board is dealt OnNavigatedTo deals no other.
        /// </summary>
        private bool _gameOn;
        /// <summary>
        /// Completed turns, each of two flips, on the current board.
        /// </summary>
        private int _turns;

        private Settings _settings = new Settings();
        private Statistics _statistics = new Statistics();

        public Board()
        {
            InitializeComponent();
            _resetCards.Interval = TimeSpan.FromMilliseconds(1000);
            _resetCards.Tick += new EventHandler(_resetCards_Tick);
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string parameter = string.Empty;
            // The key is the enum's type name, as MainPage builds it; parsing ignores case, and a
            // name that is not a Difficulty member makes Enum.Parse throw. Setting Difficulty also
            // sets the rows, columns and pair timeout.
            if (NavigationContext.QueryString.TryGetValue(typeof(Difficulty).Name, out parameter))
            {
                _settings.Difficulty = (Difficulty)Enum.Parse(typeof(Difficulty), parameter, true);
            }
            // Coming back to a board already dealt (from High Scores after a win) keeps it, so it
            // is counted as played once.
            if (!_gameOn)
            {
                Reset();
            }
        }

        /// <summary>
        /// Deals a fresh board: stops the old pair timers so they can't turn the new cards, clears
        /// the turn state and zeroes the turn count, then shuffles and lays out cards, which counts
        /// as one more game played.
        /// </summary>
        private void Reset()
        {
            foreach (DispatcherTimer timer in _displayTimeOutTimers)
            {
                timer.Stop();
            }
            _displayTimeOutTimers.Clear();
            // A turn in progress belongs to the old board: its cards must not meet the new ones.
            _resetCards.Stop();
            _cardA = null;
            _cardB = null;

            _turns = 0;
            _gameOn = false;
            ShuffleCards();
            SetBoard();
        }

        /// <summary>
        /// Gives the grid one row and one column definition per cell and each cell a Card, taking
        /// values in row-major order; with 4 rows and 5 columns, the card at row 1, column 2 gets
        /// value index 7.
        /// </summary>
        private void ShuffleCards()
        {
            _cards.Clear();
            _pairs.Clear();

            List<int> cardValues = RandomNumberList(_settings.Rows * _settings.Columns);

            ContentPanel.RowDefinitions.Clear();
            for (int row = 0; row < _settings.Rows; row++)
            {
                ContentPanel.RowDefinitions.Add(new RowDefinition());
            }

            ContentPanel.ColumnDefinitions.Clear();
            for (int column = 0; column < _settings.Columns; column++)
            {
                ContentPanel.ColumnDefinitions.Add(new ColumnDefinition());
            }

            int cardValueIndex = 0;
            for (int row = 0; row < _settings.Rows; row++)
            {
                for (int column = 0; column < _settings.Columns; column++)
                {
                    Card card = new Card(cardValues[cardValueIndex])
                    {
                        Column = column,
                        Row = row
                    };
                    card.SetValue(Grid.RowProperty, row);
                    card.SetValue(Grid.ColumnProperty, column);
                    card.CardFlipped += new EventHandler(card_CardFlipped);
                    _cards.Add(card);
                    cardValueIndex++;
                }
            }
        }

        /// <summary>
        /// Returns length values in which each number from 0 to length/2 - 1 appears twice, drawing
        /// at random without replacement from a pool of pairs; for length 4 the pool is 0,0,1,1 and
        /// a result might be 1,0,0,1. length is expected to be even, as Settings keeps rows times
        /// columns.
        /// </summary>
        private List<int> RandomNumberList(int length)
        {
            List<int> list = new List<int>(length);
            List<int> numbers = new List<int>(length);
            for (int i = 0; i < length / 2; i++)
            {
                numbers.Add(i);
                numbers.Add(i);
            }

            int randomIndex;
            Random rnd = new Random();
            for (int i = 0; i < length; i++)
            {
                randomIndex = rnd.Next(numbers.Count);
                list.Add(numbers[randomIndex]);
                numbers.RemoveAt(randomIndex);
            }

            return list;
        }

        /// <summary>
        /// Puts the dealt cards on the panel, starts the game clock and adds one to the played
        /// count of the current difficulty.
        /// </summary>
        private void SetBoard()
        {
            ContentPanel.Children.Clear();

            foreach (Card card in _cards)
            {
                ContentPanel.Children.Add(card);
            }
            _pairs.Clear();
            _startGameTime = DateTime.Now;
            _gameOn = true;

            switch (_settings.Difficulty)
            {
                case Difficulty.Easy: _statistics.BeginnerPlayed += 1; break;
                case Difficulty.Normal: _statistics.IntermediatePlayed += 1; break;
                case Difficulty.Hard: _statistics.AdvancedPlayed += 1; break;
            }
        }

        /// <summary>
        /// The first card of a turn is only stored; the second counts a turn and is compared by
        /// Value, so two cards showing value 4 match whatever their positions.
        /// </summary>
        private void card_CardFlipped(object sender, EventArgs e)
        {
            if (_cardA == null)
            {
                _cardA = sender as Card;
            }
            else
            {
                _cardB = sender as Card;
                _turns += 1;
                if (_cardA.Value == _cardB.Value)
                {
                    // The pair goes face down again when its timer ticks, so all pairs must be
                    // matched within one timeout window to win.
                    StartDisplayTimeOut(_cardA, _cardB);
                    _cardA = null;
                    _cardB = null;
                    CheckWin();
                }
                else
                {
                    // Every card is disabled until _resetCards ticks, so no third card can be
                    // turned while the mismatch is shown.
                    foreach (Card card in _cards)
                    {
                        card.Enabled = false;
                    }
                    _resetCards.Start();
                }
            }
        }

        /// <summary>
        /// Starts a timer of PairMatchTimeOut seconds (20 on Easy, 40 on Normal, 80 on Hard) for
        /// the new pair and queues both cards at the end of _pairs.
        /// </summary>
        private void StartDisplayTimeOut(Card cardA, Card cardB)
        {
            DispatcherTimer cardDisplayTimeOutTimer = new DispatcherTimer();
            cardDisplayTimeOutTimer.Interval = TimeSpan.FromMilliseconds(_settings.PairMatchTimeOut * 1000);
            cardDisplayTimeOutTimer.Tick += new EventHandler(cardDisplayTimeOutTimer_Tick);
            cardDisplayTimeOutTimer.Start();

            _displayTimeOutTimers.Add(cardDisplayTimeOutTimer);
            _pairs.Add(cardA);
            _pairs.Add(cardB);
        }

        /// <summary>
        /// Every pair timer on a board has the same interval, so the oldest is expected to tick
        /// first; the handler takes the two cards and the timer at the front of the lists. Once
        /// face down, these cards leave _pairs and can be matched again.
        /// </summary>
        private void cardDisplayTimeOutTimer_Tick(object sender, EventArgs e)
        {
            Card cardA = _pairs[0];
            Card cardB = _pairs[1];
            _pairs.RemoveRange(0, 2);

            cardA.FaceDown = true;
            cardB.FaceDown = true;
            (sender as DispatcherTimer).Stop();
            _displayTimeOutTimers.RemoveAt(0);
        }

        /// <summary>
        /// Ends a mismatched turn: turns both cards back, clears the turn and re-enables every
        /// card.
        /// </summary>
        private void _resetCards_Tick(object sender, EventArgs e)
        {
            _resetCards.Stop();
            _cardA.FaceDown = true;
            _cardB.FaceDown = true;
            _cardA = null;
            _cardB = null;
            foreach (Card card in _cards)
            {
                card.Enabled = true;
            }
        }

        /// <summary>
        /// _pairs reaching the board's card count means every pair is face up at once, since each
        /// pair leaves _pairs when its timer ticks.
        /// </summary>
        private void CheckWin()
        {
            if (_pairs.Count == _cards.Count)
            {
                // The time and turn count are copied here because Reset below restarts the clock
                // and zeroes _turns.
                TimeSpan gameTime = DateTime.Now.Subtract(_startGameTime);

                bool isHighScore = false;
                int turns = _turns;

                switch (_settings.Difficulty)
                {
                    case Difficulty.Easy:
                        _statistics.BeginnerWon += 1;
                        // Only a lower time makes a new best, and it stores that game's turns with
                        // it; fewer turns alone never do.
                        if (gameTime < _statistics.BeginnerTime)
                        {
                            isHighScore = true;
                            _statistics.BeginnerTime = gameTime;
                            _statistics.BeginnerTurns = turns;
                        }
                        break;
                    case Difficulty.Normal:
                        _statistics.IntermediateWon += 1;
                        if (gameTime < _statistics.IntermediateTime)
                        {
                            isHighScore = true;
                            _statistics.IntermediateTime = gameTime;
                            _statistics.IntermediateTurns = turns;
                        }
                        break;
                    case Difficulty.Hard:
                        _statistics.AdvancedWon += 1;
                        if (gameTime < _statistics.AdvancedTime)
                        {
                            isHighScore = true;
                            _statistics.AdvancedTime = gameTime;
                            _statistics.AdvancedTurns = turns;
                        }
                        break;
                }
                // The next board is dealt before the message box, so OnNavigatedTo keeps it when
                // the player comes back from High Scores.
                Reset();
                if (MessageBox.Show(string.Format(
                    "You Win! {2}\n\nTime: {0} seconds\nTurns: {1}\n\nDo you wish to view the High Scores?", gameTime.TotalSeconds, turns, isHighScore ? "New High Score!" : string.Empty), "Congratulations!",
                    MessageBoxButton.OKCancel) 
                    == MessageBoxResult.OK)
                {
                    NavigationService.Navigate(new Uri("/HighScores.xaml", UriKind.Relative));
                }
            }
        }

        /// <summary>
        /// After confirmation a new board is dealt, which SetBoard counts as another game played
        /// for the level even if the last one was left unfinished.
        /// </summary>
        private void NewButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to restart", "Restart"
                    , MessageBoxButton.OKCancel) 
                    == MessageBoxResult.OK)
            {
                Reset();
            }
        }
    }
}
