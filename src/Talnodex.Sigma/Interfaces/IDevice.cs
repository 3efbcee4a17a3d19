/*
 * Platform abstraction for device features: screen brightness and its mode, app version and
 * package name, current orientation, status bar color, and closing the app.
 */
using Xamarin.Forms;

namespace Talnodex.Sigma.Interfaces
{
	public enum DeviceOrientations
	{
		Undefined,
		Landscape,
		Portrait
	}

	public interface IDevice
	{
		int Brightness { get; set; }

		int BrightnessMode { get; set; }

		int VersionCode { get; }

		string VersionName { get; }

		string PackageName { get; }

		DeviceOrientations Orientation { get; }

		void SetStatusBarColor(Color color);

        void Close();
	}
}
