/*
 * String extension helpers: a blank test, case-insensitive equality, passphrase-based encryption
 * of text to Base64 and back, and formatting a byte count as grouped megabytes. Encrypt and
 * Decrypt must share the passphrase, since both derive the key from it and use the same
 * initialization vector constant.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace LorroTra.X
{
    /// <summary>
    /// Classe pour les manipulations de chaine
    /// </summary>
    public static class String
    {
        /// <summary>
        /// Vecteur d'initialisation du chiffrement
        /// </summary>
        private const string InitVector = "<INIT_VECTOR_16>";

        #region Fonctions

        /// <summary>
        /// Retourne vrai si la chaine est nulle, vide ou composée d'espaces
        /// </summary>
        public static bool IsEmpty(this string value)
        {
            if (value == null) return true;
            return !(value.Trim().Length > 0);
        }

        /// <summary>
        /// Retourne vrai si les 2 chaines sont égales
        /// </summary>
        public static bool AreEqual(this string str1, string str2, bool ignoreCase = true)
        {
            // string.Compare treats two nulls as equal, so AreEqual(null, null) is true, while
            // null against any string is false.
            return string.Compare(str1, str2, ignoreCase) == 0;
        }

        /// <summary>
        /// Encode la chaîne choisie
        /// </summary>
        public static string Encrypt(this string plainText, string passPhrase)
        {
            var initVectorBytes = System.Text.Encoding.UTF8.GetBytes(InitVector);
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);

            var password = new PasswordDeriveBytes(passPhrase, null);
            // 32 bytes are drawn from the passphrase, giving a 256-bit key; with a null salt the
            // same passphrase yields the same key in both methods.
            var keyBytes = password.GetBytes(32);
            var symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            var encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
            var memoryStream = new System.IO.MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            // FlushFinalBlock writes the last padded block; reading the memory stream before it
            // would drop the tail of the ciphertext.
            cryptoStream.FlushFinalBlock();
            var cipherTextBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            return Convert.ToBase64String(cipherTextBytes);
        }

        /// <summary>
        /// Décode la chaîne choisie
        /// </summary>
        public static string Decrypt(this string cipherText, string passPhrase)
        {
            // Null or blank input returns an empty string before Base64 decoding is attempted.
            if (String.IsEmpty(cipherText)) return "";

            var initVectorBytes = System.Text.Encoding.ASCII.GetBytes(InitVector);
            var cipherTextBytes = Convert.FromBase64String(cipherText);
            var password = new PasswordDeriveBytes(passPhrase, null);
            var keyBytes = password.GetBytes(32);
            var symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
            var memoryStream = new System.IO.MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // Padding keeps the plaintext no longer than the ciphertext, so this buffer has room;
            // only decryptedByteCount bytes are decoded.
            var plainTextBytes = new byte[cipherTextBytes.Length];
            var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            return System.Text.Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }

        /// <summary>
        /// Formatage d'un nombre en mégaoctet pour l'affichage.
        /// </summary>
        public static string GetMemoryInMB(UInt64 size)
        {
            // Integer division by 1024*1024 truncates, so 1,234,567,890 bytes gives 1177 MB.
            string FormatString = ((int)(size / (1024 * 1024))).ToString();

            // The bound adds pos to account for spaces already inserted: for 12345678 the loop
            // inserts at index 5 then 2, giving 12 345 678, and stops when the length 10 is not
            // above 11.
            for (int pos = 0; FormatString.Length > ((pos + 1) * 3) + pos; pos++)
            {
                FormatString = FormatString.Insert(FormatString.Length - (((pos + 1) * 3) + pos), " ");
            }

            return string.Format(Properties.Resources.FormatMemory, FormatString);
        }

        #endregion
    }
}
