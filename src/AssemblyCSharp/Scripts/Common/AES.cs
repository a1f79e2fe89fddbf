namespace AssemblyCSharp.Scripts.Common {
  using System;
  using System.Security.Cryptography;
  using System.Text;
  
  /// <summary>
  /// AES-256 in CBC mode with the key and IV derived from the key string, so the same value and
  /// key always give the same text.
  /// </summary>
  public static class AES {
    public static string Encrypt(string value, string key) {
      using (Aes aes = Create(key)) {
        return Convert
          .ToBase64String(aes.EncryptCbc(Encoding
            .UTF8
            .GetBytes(value), aes.IV));
      }
    }
    
    /// <summary>
    /// An empty or unreadable value gives string.Empty.
    /// </summary>
    public static string Decrypt(string value, string key) {
      try {
        using (Aes aes = Create(key)) {
          return Encoding
            .UTF8
            .GetString(aes.DecryptCbc(Convert
              .FromBase64String(value), aes.IV));
        }
      } catch (Exception) {
        return string.Empty;
      }
    }
    
    static Aes Create(string key) {
      byte[] bytes = Encoding.UTF8.GetBytes(key);
      Aes aes = Aes.Create();
      aes.Key = SHA256.HashData(bytes);
      aes.IV = MD5.HashData(bytes);
      return aes;
    }
  }
}
