/*
 * Stores the last working connection parameters in AppParams.json next to the executable, with the
 * password encrypted through Windows DPAPI for the current user. Init reads the file into the
 * static Configs and decrypts the password; on any read or parse failure it falls back to empty
 * parameters. Save writes an encrypted copy, so Configs itself keeps the plain password for the
 * form.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;


namespace Downloader.Views.Config
{
    public class ConfigData
    {
        private static readonly string SavePath = AppDomain.CurrentDomain.BaseDirectory + @"AppParams.json";

        public static Common.AppParams Configs { get; set; }

        public static void Init()
        {
            if (File.Exists(SavePath))
            {
                try
                {
                    string data = File.ReadAllText(SavePath);
                    Common.AppParams config =
                        string.IsNullOrEmpty(data) ? new Common.AppParams() : JsonConvert.DeserializeObject<Common.AppParams>(data);
                    config ??= new Common.AppParams();
                    // A stored value that isn't Base64, or can't be decrypted for this Windows
                    // user, is kept as it is, so a plain-text password in the file still loads.
                    config.Password = Unprotect(config.Password);
                    Configs = config;
                }
                catch
                {
                    Configs = new Common.AppParams();
                }
            }
            else
            {
                Configs = new Common.AppParams();
            }
        }
        
        public static void Save()
        {
            // The encrypted copy leaves Configs untouched. If Configs is null, the file receives
            // the JSON literal null, which Init later reads back as empty parameters.
            Common.AppParams stored = Configs == null
                ? null
                : new Common.AppParams
                {
                    Ip = Configs.Ip,
                    Port = Configs.Port,
                    Username = Configs.Username,
                    Password = Protect(Configs.Password),
                    Path = Configs.Path
                };
            string json = JsonConvert.SerializeObject(stored);
            File.WriteAllText(SavePath, json);
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes with DPAPI in current-user scope without extra entropy, then
        /// Base64-encodes the result. Null or empty input is returned unchanged.
        /// </summary>
        private static string Protect(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Reverses Protect. When the Base64 is invalid or decryption fails, it returns the input
        /// unchanged instead of throwing.
        /// </summary>
        private static string Unprotect(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return value;
            }
            catch (CryptographicException)
            {
                return value;
            }
        }
    }
}
