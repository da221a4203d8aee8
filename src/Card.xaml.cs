/*
 * A templated playing card that shows a back or a face image and reports taps to the page holding
 * it. A tap on an enabled face-down card raises CardFlipped and turns it face up, while the page
 * turns it back by setting FaceDown. Each set of FaceDown moves the control to the visual state
 * for that side and raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace MemorySpeed
{
    public class Card : Control, INotifyPropertyChanged
    {
        public static readonly DependencyProperty CardFaceProperty =
            DependencyProperty.Register("CardFace", typeof(UIElement), typeof(Card), new PropertyMetadata(null));

        public static readonly DependencyProperty CardBackProperty =
            DependencyProperty.Register("CardBack", typeof(UIElement), typeof(Card), new PropertyMetadata(null));

        public event EventHandler CardFlipped;

        public event PropertyChangedEventHandler PropertyChanged;

        public const string FaceDownPropertyName = "FaceDown";

        /// <summary>
        /// Cards start face down.
        /// </summary>
        private bool _faceDown = true;

        public Card(int value)
        {
            // The control takes its default style keyed by the Card type, and that style's
            // template supplies the part OnApplyTemplate looks up.
            DefaultStyleKey = typeof(Card);
            Value = value;
            CardBack = new Image { Source = new BitmapImage
                    (new Uri("\\Cards\\CardBack_Blue.png", UriKind.Relative)) };
            // The face image is chosen by value: value 3 loads \Cards\CardFace_3.png, so each
            // value needs its own file.
            CardFace = new Image { Source = new BitmapImage
                    (new Uri(string.Format("\\Cards\\CardFace_{0}.png", value), UriKind.Relative)) };
            Enabled = true;
        }

        public int Value { get; set; }

        public int Row { get; set; }

        public int Column { get; set; }

        /// <summary>
        /// A plain flag read on each tap; clearing it doesn't change how the card looks.
        /// </summary>
        public bool Enabled { get; set; }

        public bool FaceDown
        {
            get
            {
                return _faceDown;
            }
            set
            {
                // The visual state change and the notification run on every set, even when the
                // value is unchanged.
                _faceDown = value;
                FlipCard();
                OnPropertyChanged(new PropertyChangedEventArgs(FaceDownPropertyName));
            }
        }

        private void OnCardFlipped(EventArgs e)
        {
            if (CardFlipped != null)
            {
                CardFlipped(this, e);
            }
        }

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        public override void OnApplyTemplate()
        {
            // The template must hold a Grid named PART_MainGrid; otherwise the cast yields null
            // and attaching the handler throws.
            Grid mainGrid = GetTemplateChild("PART_MainGrid") as Grid;
            mainGrid.MouseLeftButtonDown += new MouseButtonEventHandler(mainGrid_MouseLeftButtonDown);
            base.OnApplyTemplate();
        }

        void mainGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
           // A disabled card marks the tap handled and stays as it is.
           if (!Enabled)
            {
                e.Handled = true;
            }
            else
            {
                // CardFlipped fires only for a face-down card and before it turns up, so tapping a
                // face-up card is no flip; the card still turns up even if the handler has just
                // disabled every card.
                if (FaceDown)
                {
                    OnCardFlipped(new EventArgs());
                }
                FaceDown = false;
            }
        }

        /// <summary>
        /// Face up goes to the rotateStart state and face down to rotateEnd, both with transitions.
        /// </summary>
        private void FlipCard()
        {
            if (!_faceDown)
            {
                VisualStateManager.GoToState(this, "rotateStart", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "rotateEnd", true);
            }
        }

        public UIElement CardFace
        {
            get
            {
                return (UIElement)GetValue(CardFaceProperty);
            }
            set
            {
                SetValue(CardFaceProperty, value);
            }
        }

        public UIElement CardBack
        {
            get
            {
                return (UIElement)GetValue(CardBackProperty);
            }
            set
            {
                SetValue(CardBackProperty, value);
            }
        }
    }
}
