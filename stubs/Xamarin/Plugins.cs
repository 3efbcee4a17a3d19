// Stand-ins for the Plugin.* packages: Settings (a JSON file in the app's data folder), DeviceInfo (this machine),
// Permissions (granted), FilePicker (asks for a path), InAppBilling (unpaid), Connectivity (namespace only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Plugin.DeviceInfo.Abstractions;
using Plugin.FilePicker.Abstractions;
using Plugin.InAppBilling.Abstractions;
using Plugin.Permissions.Abstractions;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);

        bool AddOrUpdateValue<T>(string key, T value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new JsonFileSettings();
    }

    // The app's data folder: the user's local application data, under "Plugin.Settings".
    internal class JsonFileSettings : ISettings
    {
        private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Plugin.Settings", "Settings.json");

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            var value = Read()[key];
            return value == null ? defaultValue : value.ToObject<T>();
        }

        public bool AddOrUpdateValue<T>(string key, T value)
        {
            var settings = Read();
            settings[key] = JToken.FromObject(value);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, settings.ToString());
            return true;
        }

        private static JObject Read()
        {
            return File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
        }
    }
}

namespace Plugin.DeviceInfo.Abstractions
{
    public enum Platform { Android, iOS, WindowsPhone, Windows, UWP }

    public interface IDeviceInfo
    {
        string Id { get; }

        string Model { get; }

        string Version { get; }

        Platform Platform { get; }
    }
}

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new MachineDeviceInfo();
    }

    // This machine as the phone: its id is the machine id, stable between runs.
    internal class MachineDeviceInfo : IDeviceInfo
    {
        public string Id => File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;

        public string Model => Environment.MachineName;

        public string Version => Environment.OSVersion.Version.ToString();

        public Platform Platform => Platform.Android;
    }
}

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Calendar, Camera, Contacts, Location, Microphone, Phone, Photos, Reminders, Sensors, Sms, Storage }

    public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);

        Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission);

        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new GrantedPermissions();
    }

    // The phone's user has granted every permission the app asks for.
    internal class GrantedPermissions : IPermissions
    {
        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(PermissionStatus.Granted);

        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission) => Task.FromResult(false);

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            return Task.FromResult(permissions.ToDictionary(p => p, p => PermissionStatus.Granted));
        }
    }
}

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public string FileName { get; set; }

        public string FilePath { get; set; }

        public byte[] DataArray { get; set; }

        public Stream GetStream() => new MemoryStream(DataArray);
    }

    public interface IFilePicker
    {
        Task<FileData> PickFile(string[] allowedTypes = null);
    }
}

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        public static IFilePicker Current { get; } = new PromptFilePicker();
    }

    // The picker asks for a path; an empty line (or no such file) cancels and gives null.
    internal class PromptFilePicker : IFilePicker
    {
        public async Task<FileData> PickFile(string[] allowedTypes = null)
        {
            var path = (await Xamarin.Forms.Prompt.Ask($"pick a file ({string.Join(", ", allowedTypes ?? new string[0])}): path, or an empty line to cancel"))?.Trim();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            return new FileData { FileName = Path.GetFileName(path), FilePath = path, DataArray = File.ReadAllBytes(path) };
        }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
    }
}

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType { InAppPurchase, Subscription }

    public class InAppBillingProduct
    {
        public string ProductId { get; set; }

        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }
    }

    public interface IInAppBillingVerifyPurchase
    {
        Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null);
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(ItemType itemsType = ItemType.InAppPurchase);

        Task DisconnectAsync();

        Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds);

        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null);

        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null);
    }
}

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        private static IInAppBilling _current;

        public static IInAppBilling Current => _current ?? (_current = new UnpaidBilling());

        public static void Dispose()
        {
            _current = null;
        }
    }

    // The store, unpaid: connecting succeeds, it sells nothing and nothing was bought unless a test adds it here;
    // a purchase never goes through.
    public class UnpaidBilling : IInAppBilling
    {
        public static List<InAppBillingPurchase> Purchases { get; } = new List<InAppBillingPurchase>();

        public Task<bool> ConnectAsync(ItemType itemsType = ItemType.InAppPurchase) => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            return Task.FromResult(Enumerable.Empty<InAppBillingProduct>());
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null)
        {
            return Task.FromResult(Purchases.ToList().AsEnumerable());
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null)
        {
            return Task.FromResult<InAppBillingPurchase>(null);
        }
    }
}
