/*
 * Encrypts text with DES into an uppercase hex string and decrypts that hex back into text. Both
 * methods take the key and IV from the ASCII bytes of the same sKey and use Encoding.Default for
 * the text. A string therefore round-trips only with the same key and the same default encoding.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Elrivio.Comm
{
    /// <summary>
    /// DES加密算法
    /// </summary>
    public static class DesSecurity
    {
        #region DES 加密   
        public static string DesEncrypt(string pToEncrypt, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.Default.GetBytes(pToEncrypt);

            //建立密钥 
            des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
            des.IV = System.Text.Encoding.ASCII.GetBytes(sKey);

            MemoryStream m = new MemoryStream();
            CryptoStream cs = new CryptoStream(m, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block, so the output is a multiple of 8
            // bytes: 5 input bytes give 8 bytes, or 16 hex characters.
            cs.FlushFinalBlock();
            StringBuilder builder = new StringBuilder();
            foreach (byte b in m.ToArray())
            {
                // Two uppercase hex digits per byte, e.g. byte 10 becomes 0A.
                builder.AppendFormat("{0:X2}", b);
            }
            return builder.ToString();
        }

        #endregion

        #region Des解密

        public static string DesDecrypt(string pToDecrypt, string sKey)
        {
            try
            {

                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
                // Each pair of hex characters becomes one byte; with an odd length, integer
                // division drops the last character.
                for (int x = 0; x < pToDecrypt.Length / 2; x++)
                {
                    int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                    inputByteArray[x] = (byte)i;
                }

                //建立密钥 
                des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
                des.IV = System.Text.Encoding.ASCII.GetBytes(sKey);

                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                return System.Text.Encoding.Default.GetString(ms.ToArray());
            }
            catch (Exception ex)
            {
                // Bad hex, a wrong key or invalid padding surfaces to the caller as an exception.
                throw ex;
            }

        }

        #endregion


    }
}
