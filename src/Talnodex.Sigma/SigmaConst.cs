/*
 * Holds shared app constants: two theme colours stored as hex strings and exposed as Xamarin.Forms
 * colours, plus ad unit identifier strings.
 */
using Xamarin.Forms;

namespace Talnodex.Sigma
{
	public class ColorEx
	{
		public static string PrimaryHex = "#3F51B5";
		public static string PrimaryDarkHex = "#303F9F";



		/// <summary>
		/// Parses PrimaryHex on every read, so reassigning the writable static string changes what
		/// later reads return; PrimaryDark works the same way.
		/// </summary>
		public static Color Primary
		{
			get
			{
				return Color.FromHex(PrimaryHex);
			}
		}
		public static Color PrimaryDark
		{
			get
			{
				return Color.FromHex(PrimaryDarkHex);
			}
		}
	}

	public class AdmobId
	{
		public static string AdsSmallBanner = "YOUR_ADMOB_BANNER_UNIT_ID";
		public static string AdsInterstitial = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	}
}
