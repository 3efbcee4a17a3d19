/*
 * Small extension helpers. They show a toast on the main thread through the platform
 * IToastNotifier, format a byte count as a readable size, copy a stream into a byte array, and
 * write a Xamarin.Forms color as an ARGB hex string.
 */
using System;
using System.IO;
using Talnodex.Sigma.Interfaces;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Talnodex.Sigma.Helpers
{
    public static class Extenstions
    {
        public static void ToToast(this string message, ToastNotificationType type = ToastNotificationType.Info, string title = null, float duration = 2.5f)
        {
            // The toast is marshalled to the UI thread so background tasks can call it. If no
            // IToastNotifier is registered, the null-conditional call does nothing. A missing
            // title becomes the upper-cased type name, e.g. "INFO".
            Device.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<IToastNotifier>()?.Notify(type, title ?? type.ToString().ToUpper(), message, TimeSpan.FromSeconds(duration));
            });
        }

        public static string ToDisplaySize(this Int64 fileSize)
        {
            string[] sizes = { "B", "KB", "MB", "GB", "TB" };
            double len = fileSize;
            int order = 0;
            // Divides by 1024 until the value is under 1024 or the unit reaches TB. For example,
            // 1536 becomes 1.5 and prints "1.50 KB", and larger values stay in TB.
            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len = len / 1024;
            }

            return $"{len:0.00} {sizes[order]}";
        }

        public static byte[] ToBytes(this Stream input)
        {
            using (var ms = new MemoryStream())
            {
                // Copies from the stream's current position to its end.
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }

        public static string ToHex(this Xamarin.Forms.Color color)
        {
            // Alpha comes first, giving eight lowercase hex digits; e.g. opaque red gives
            // "ffff0000".
            return $"{Convert.ToInt32(color.A * 255):x2}{Convert.ToInt32(color.R * 255):x2}{Convert.ToInt32(color.G * 255):x2}{Convert.ToInt32(color.B * 255):x2}";
        }
    }
}
