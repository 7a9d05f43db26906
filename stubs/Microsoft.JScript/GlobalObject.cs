// Stand-in for Microsoft.JScript.GlobalObject (the JScript .NET runtime), which Mono does not ship.
// Only the member the services call: escape(), with JavaScript's escape() encoding.
using System;
using System.Text;

namespace Microsoft.JScript
{
    public class GlobalObject
    {
        private const string Unescaped = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789@*_+-./";

        public static string escape(object @string)
        {
            string str = Convert.ToString(@string);
            StringBuilder sb = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                if (Unescaped.IndexOf(c) >= 0)
                    sb.Append(c);
                else if (c < 256)
                    sb.Append('%').Append(((int)c).ToString("X2"));
                else
                    sb.Append("%u").Append(((int)c).ToString("X4"));
            }
            return sb.ToString();
        }
    }
}
