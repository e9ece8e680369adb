using System;
using System.Security.Cryptography;
using System.Text;

namespace EVTEVO.Security
{
    /// <summary>
    /// Stored passwords are protected with the framework's data protection (ProtectedData, current
    /// user scope) and kept as Base64 text; no key is held in the code.
    /// </summary>
    public static class SecurePassword
    {
        public static string EncryptPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
                return "";
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
        }

        public static string DecryptPassword(string encryptedPassword)
        {
            if (string.IsNullOrEmpty(encryptedPassword))
                return "";
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encryptedPassword), null, DataProtectionScope.CurrentUser));
        }
    }
}
