// Stand-in for the Save Game Free library, not its code: an object's public fields as JSON in a
// file under Application.persistentDataPath, AES-encrypted with a key made from EncodePassword
// when Encode is set.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static readonly byte[] salt = Encoding.UTF8.GetBytes("SaveGame.Encode");

        public static bool Encode;
        public static string EncodePassword = string.Empty;

        static string PathOf(string identifier) => Path.Combine(Application.persistentDataPath, identifier);

        static Aes Cipher()
        {
            Aes aes = Aes.Create();
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(EncodePassword, salt, 10000, HashAlgorithmName.SHA256, 32);
            return aes;
        }

        public static void Save<T>(string identifier, T obj)
        {
            string json = JsonSerializer.Serialize(obj, options);
            if (Encode)
            {
                using Aes aes = Cipher();
                byte[] data = aes.EncryptCbc(Encoding.UTF8.GetBytes(json), aes.IV);
                json = Convert.ToBase64String(aes.IV) + ":" + Convert.ToBase64String(data);
            }
            File.WriteAllText(PathOf(identifier), json);
        }

        public static T Load<T>(string identifier)
        {
            // A missing file throws here, whereas Save Game Free's Load gives back a default value
            // instead.
            string text = File.ReadAllText(PathOf(identifier));
            if (Encode)
            {
                using Aes aes = Cipher();
                string[] parts = text.Split(':');
                text = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(parts[1]), Convert.FromBase64String(parts[0])));
            }
            return JsonSerializer.Deserialize<T>(text, options);
        }

        public static bool Exists(string identifier) => File.Exists(PathOf(identifier));
    }
}
