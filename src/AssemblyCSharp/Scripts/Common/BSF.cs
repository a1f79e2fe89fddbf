/*
 * Obscures strings by XORing their UTF-8 bytes with a repeating key and wrapping the result in
 * Base64. Because XOR undoes itself, one byte routine serves both directions.
 */
namespace AssemblyCSharp.Scripts.Common {
  using System;
  using System.Text;
  
  public static class BSF {
    /// <summary>
    /// The key is random for each run, so text from Encode decodes with Decode only while this Key
    /// is held.
    /// </summary>
    public static byte[] Key = Guid.NewGuid().ToByteArray();
    
    public static string Encode(string value) {
      return Convert
        .ToBase64String(Encode(Encoding
          .UTF8
          .GetBytes(value), Key));
    }
    
    public static string Decode(string value) {
      return Encoding
        .UTF8
        .GetString(Encode(Convert
          .FromBase64String(value), Key));
    }
    
    public static string Encrypt(string value, string key) {
      return Convert
        .ToBase64String(Encode(Encoding
          .UTF8
          .GetBytes(value), Encoding
          .UTF8
          .GetBytes(key)));
    }
    
    public static string Decrypt(string value, string key) {
      return Encoding
        .UTF8
        .GetString(Encode(Convert
          .FromBase64String(value), Encoding
          .UTF8
          .GetBytes(key)));
    }
    
    static byte[] Encode(byte[] bytes, byte[] key) {
      int j = 0;
      
      for (int i = 0; i < bytes.Length; i++) {
        // This changes the array in place. j wraps to 0 at the key's end, so the key repeats.
        bytes[i] = (byte)(bytes[i] ^ key[j]);
        
        if (++j == key.Length) {
          j = 0;
        }
      }
      
      return bytes;
    }
  }
}
