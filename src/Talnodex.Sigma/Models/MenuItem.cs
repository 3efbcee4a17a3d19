/*
 * Menu entry model for the app's operations, with icon, group, text, colors, purchase state and
 * last-used time. Only IsTimerVisible and TimerText raise PropertyChanged, and only when the value
 * actually changes, so only the timer display updates live once bound.
 */
using System;

namespace Talnodex.Sigma.Models
{
	public class MenuItem : BaseDataObject
	{
        private bool _isTimerVisible = false;
        private string _timerText = string.Empty;

		public string Icon { get; set; }

		public string Group { get; set; }

		public MenuItemEnum Name { get; set; }

        public string Foreground { get; set; }

		public string Text { get; set; }

        public bool IsItemPurchased { get; set; }

        public string PurchasedColor { get; set; }

        public DateTime LastUsed { get; set; }

        public bool IsTimerVisible 
        { 
            get
            {
                return _isTimerVisible;
            }
            set
            {
                if (_isTimerVisible != value)
                {
                    _isTimerVisible = value;
                    OnPropertyChanged(nameof(IsTimerVisible));
                }
            }
        }

        public string TimerText
        {
            get
            {
                return _timerText;
            }
            set
            {
                // string.Equals is ordinal and handles null, so going from empty to null counts as
                // a change and raises the event.
                if (!string.Equals(_timerText, value))
                {
                    _timerText = value;
                    OnPropertyChanged(nameof(TimerText));
                }
            }
        }

        public string TimerColor { get; set; }
	}
}
