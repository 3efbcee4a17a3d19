/*
 * Shared Xamarin.Forms side of an ad banner. AdMobView exposes the ad unit id and ad size as
 * two-way bindable properties, and OnAdMobViewLoaded takes the loaded size, resizes the view and
 * raises AdMobViewLoaded. IAdMobInterstitial is the contract for a full-screen ad with an id, a
 * load call and a show call.
 */
using System;
using Xamarin.Forms;

namespace Talnodex.Sigma.Renderers.AdMob
{
    public class AdMobView : ContentView
    {
        
        public static readonly BindableProperty AdUnitIdProperty = 
            BindableProperty.Create(nameof(AdUnitId), typeof(string), typeof(AdMobView), null, BindingMode.TwoWay);

        public static readonly BindableProperty AdSizeProperty =
            BindableProperty.Create(nameof(AdSize), typeof(AdSizeEx), typeof(AdMobView), AdSizeEx.Banner, BindingMode.TwoWay);

        public string AdUnitId
        {
            get { return (string)GetValue(AdUnitIdProperty); }
            set { SetValue(AdUnitIdProperty, value); }
        }

        public AdSizeEx AdSize
        {
            get { return (AdSizeEx)GetValue(AdSizeProperty); }
            set { SetValue(AdSizeProperty, value); }
        }

        public event AdMobViewLoaded AdMobViewLoaded;

        public void OnAdMobViewLoaded(float width, float heigh)
        {
            // The size requests are set before the event is raised, so handlers already see the
            // view sized to the ad.
            WidthRequest = width;
            HeightRequest = heigh;
            AdMobViewLoaded?.Invoke(this, new AdMobViewLoadedEventArgs(width, heigh));
        }
    }

    public class AdMobViewLoadedEventArgs : EventArgs
    {
        public float Width { get; set; }

        public float Height { get; set; }

        public AdMobViewLoadedEventArgs(float width, float height)
        {
            Width = width;
            Height = height;
        }
    }

    public interface IAdMobInterstitial
    {
        string AdUnitId { get; set; }

        void Load();

        void Show();
    }

    public enum AdSizeEx
    {
        Banner,
        Fluid,
        FullBanner,
        LargeBanner,
        Leaderboard,
        MediumRectangle,
        SmartBanner,
        WideSkyscraper
    }

    public delegate void AdMobViewLoaded(object sender, AdMobViewLoadedEventArgs args);
}
