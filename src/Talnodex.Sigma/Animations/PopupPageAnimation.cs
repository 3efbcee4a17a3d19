/*
 * Builds a popup page animation on the library's scale animation. It anchors both entry and exit
 * at the center, uses scale 1.2 for entry and 0.8 for exit, uses sine easing, and also animates
 * the background.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;

namespace Talnodex.Sigma.Animations
{
    public class PopupPageAnimation : ScaleAnimation
    {
        public PopupPageAnimation() : base()
        {
            this.PositionIn = MoveAnimationOptions.Center;
            this.PositionOut = MoveAnimationOptions.Center;
            this.ScaleIn = 1.2;
            this.ScaleOut = 0.8;
            // Durations are in milliseconds: entry takes 400 and exit 300.
            this.DurationIn = 400;
            this.DurationOut = 300;
            this.EasingIn = Easing.SinOut;
            this.EasingOut = Easing.SinIn;
            this.HasBackgroundAnimation = true;
        }
    }
}
