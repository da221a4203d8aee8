/*
 * Start page that opens a board at the chosen difficulty, passed in the query string, or the high
 * scores page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace MemorySpeed
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// For Normal this gives "/Board.xaml?Difficulty=Normal"; Board looks up the same key and
        /// parses the value back to the enum.
        /// </summary>
        private static string BoardPage = "/Board.xaml?" + typeof(Difficulty).Name + "={0}";

        // Constructor
        public MainPage()
        {
            InitializeComponent();
        }

        private void EasyButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri(string.Format(BoardPage, Difficulty.Easy.ToString()), UriKind.Relative));
        }

        private void NormalButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri(string.Format(BoardPage, Difficulty.Normal.ToString()), UriKind.Relative));
        }

        private void HardButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri(string.Format(BoardPage, Difficulty.Hard.ToString()), UriKind.Relative));
        }

        private void HighScoresButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/HighScores.xaml", UriKind.Relative));
        }
    }
}
