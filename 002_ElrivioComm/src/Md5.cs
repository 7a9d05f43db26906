/*
 * MD5 hex digests of strings. Encrypt hashes the UTF-8 bytes to lowercase hex, optionally cut to
 * 16 characters. ToMd5Fingerprint hashes the UTF-16 bytes to uppercase hex, so the two give
 * different results for the same text.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Elrivio.Comm
{
    public class Md5
    {
        public static string Encrypt(string str, int code = 32)
        {
            if (code == 16)
                return HashPasswordForStoring(str).ToLower().Substring(8, 16);
            else
                return HashPasswordForStoring(str).ToLower();
        }

        internal static string HashPasswordForStoring(string code)
        {
            var md5Hash = MD5.Create();
            // 将输入字符串转换为字节数组并计算哈希数据
            var data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(code));

            // 创建一个 Stringbuilder 来收集字节并创建字符串
            var sBuilder = new StringBuilder();

            // 循环遍历哈希数据的每一个字节并格式化为十六进制字符串
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        public string ToMd5Fingerprint(string s)
        {
            // Encoding.Unicode yields two bytes per character, so "ab" hashes four bytes here
            // against two in Encrypt.
            byte[] source = Encoding.Unicode.GetBytes(s.ToCharArray());

            byte[] md5Data = new MD5CryptoServiceProvider().ComputeHash(source);

            return md5Data.Aggregate(new StringBuilder(32), (sb, b) => sb.Append(b.ToString("X2"))).ToString();
        }
    }
}
