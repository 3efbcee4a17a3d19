/*
 * Stores two app-wide values in the Plugin.Settings key-value store, each keyed by its property
 * name. Items is stored and returned as a raw string, and the JSON conversion of the file list is
 * left to callers. IsProVersion holds the unlock flag and defaults to false.
 */
using System.Collections.Generic;
using Talnodex.Sigma.Models;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;

namespace Talnodex.Sigma.Helpers
{
    public static class Settings
    {
        static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        public static string Items
        {
            get
            {
                // With nothing stored, the default is the JSON of an empty FileItem list, "[]", so
                // a fresh install still reads valid JSON.
                return AppSettings.GetValueOrDefault(nameof(Items), JsonConvert.SerializeObject(new List<FileItem>()));
            }
            set
            {
                // nameof keeps the key equal to the property name. Renaming the property changes
                // the key, and previously stored data is no longer read.
                AppSettings.AddOrUpdateValue(nameof(Items), value);
            }
        }

        public static bool IsProVersion
        {
            get
            {
                return AppSettings.GetValueOrDefault(nameof(IsProVersion), false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(nameof(IsProVersion), value);
            }
        }
    }
}
