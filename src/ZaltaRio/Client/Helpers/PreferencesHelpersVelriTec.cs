/*
 * Keeps objects as JSON strings under string keys in its own indented camelCase JSON file, apart
 * from PreferencesHelpers, with the map cached in the static recnik. Set serializes the object and
 * SetKey rewrites the whole file; Get reads through GetKey, which rereads the file only for keys
 * not cached, then deserializes and falls back to the default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace ZaltaRio.Client.Helpers
{
    public static class PreferencesHelpersVelriTec
    {
        /// <summary>
        /// Relative to the current directory; the data folder must exist beforehand, since
        /// File.WriteAllText does not create it.
        /// </summary>
        private static string _fileName = Path.Combine("data", "userSettingVelriTec.json"); 

        private static JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true, PropertyNamingPolicy = JsonNamingPolicy.CamelCase };
        private static Dictionary<string, string> recnik;

        /// <summary>
        /// A cached non-null value is returned directly; otherwise an existing file is reread and
        /// replaces the cache, and a key absent from both gives null. An empty file resets the
        /// cache to an empty map.
        /// </summary>
        private static string GetKey(string key, string def)
        {
            if (recnik != null && recnik.ContainsKey(key) && recnik[key] != null)
            {
                return recnik[key];
            }
            else if (File.Exists(_fileName))
            {
                var json = System.IO.File.ReadAllText(_fileName);
                if (string.IsNullOrEmpty(json))
                {
                    recnik = new Dictionary<string, string>();
                    return null;
                }
                var r = JsonSerializer.Deserialize<Dictionary<string, string>>(json, options);
                recnik = r;
                if (r.ContainsKey(key))
                {
                    return r[key];
                }
                return null;
            }

            return null;
        }

        /// <summary>
        /// Loads the file into the cache only when none exists, then writes the full map back, so
        /// the file always mirrors memory and outside changes made meanwhile are overwritten.
        /// </summary>
        private static void SetKey(string key, string value)
        {
            if (recnik == null)
            {
                if (File.Exists(_fileName))
                {
                    var json = System.IO.File.ReadAllText(_fileName);
                    if (!string.IsNullOrEmpty(json))
                    {
                        recnik = JsonSerializer.Deserialize<Dictionary<string, string>>(json, options);
                    }
                    else
                    {
                        recnik = new Dictionary<string, string>();
                    }

                }
                else
                {
                    recnik = new Dictionary<string, string>();
                }
            }
            recnik[key] = value;

            var newJson = JsonSerializer.Serialize(recnik, options);

            System.IO.File.WriteAllText(_fileName, newJson);
        }

        public static T Get<T>(string key, T @default) where T : class
        {
            var json = GetKey(key, string.Empty);

            var newObj = @default;
            try
            {
                var serializerSettings = GetSerializerSettings();
                if (string.IsNullOrEmpty(json))
                {
                    return @default;
                }

                newObj = JsonSerializer.Deserialize<T>(json, serializerSettings);
            }
            catch (Exception)
            {
            }

            return newObj;


        }

        public static void Set<T>(string key, T obj) where T : class
        {
            try
            {
                var serializerSettings = GetSerializerSettings();
                var json = JsonSerializer.Serialize(obj, serializerSettings);
                SetKey(key, json);

            }
            catch (Exception)
            {
            }
        }

        private static JsonSerializerOptions GetSerializerSettings()
        {
            return new JsonSerializerOptions
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                IgnoreReadOnlyFields = true
            };
        }
    }
}
