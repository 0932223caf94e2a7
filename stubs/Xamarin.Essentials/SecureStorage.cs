// Stand-in for Xamarin.Essentials SecureStorage: values kept in securestorage.json in a folder the host chooses.
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        public static string StorageFolder { get; set; } = Directory.GetCurrentDirectory();

        static string FilePath => Path.Combine(StorageFolder, "securestorage.json");

        static readonly DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(Dictionary<string, string>),
            new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true });

        static Dictionary<string, string> Load()
        {
            if (!File.Exists(FilePath))
                return new Dictionary<string, string>();
            using (var s = File.OpenRead(FilePath))
                return (Dictionary<string, string>)json.ReadObject(s);
        }

        static void Save(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(StorageFolder);
            using (var s = File.Create(FilePath))
                json.WriteObject(s, values);
        }

        public static Task<string> GetAsync(string key)
        {
            lock (json)
                return Task.FromResult(Load().TryGetValue(key, out var value) ? value : null);
        }

        /// <summary>
        /// Values go as plain JSON into a file that every call rereads and rewrites.
        /// Xamarin.Essentials instead encrypts them with the platform keychain or keystore.
        /// </summary>
        public static Task SetAsync(string key, string value)
        {
            lock (json)
            {
                var values = Load();
                values[key] = value;
                Save(values);
            }
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            lock (json)
            {
                var values = Load();
                if (!values.Remove(key))
                    return false;
                Save(values);
                return true;
            }
        }
    }
}
