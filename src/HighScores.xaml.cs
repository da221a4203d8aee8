using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace MemorySpeed
{
    public partial class HighScores : PhoneApplicationPage
    {
        /// <summary>
        /// Shows only the title; no scores are bound here.
        /// </summary>
        public HighScores()
        {
            InitializeComponent();
        }
    }
}
