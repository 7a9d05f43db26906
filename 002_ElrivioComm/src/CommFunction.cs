/*
 * Static helpers: a connectivity check through the Windows wininet API, a pattern check for
 * identity-card numbers, and a recursive conversion of an integer into Chinese numerals. The
 * methods share nothing but the logger.
 */
using log4net;
using System;
using System.Text.RegularExpressions;

namespace Elrivio.Comm
{
    public class CommFunction
    {
        private static ILog logger = LogManager.GetLogger(typeof(CommFunction));

        #region 检查网络是否正常连接
        /// <summary>  
        /// 是否正确连接网络  
        /// </summary>  
        /// <param name="url"></param>  
        /// <returns></returns>  
        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(int Description, int ReservedValue);

        public static bool IsNetworkAvailable(string url)
        {
            try
            {
                int Description = 0;
                // The answer comes only from InternetGetConnectedState; any exception, such as
                // wininet.dll failing to load, is reported as no connection.
                return InternetGetConnectedState(Description, 0);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region 验证是否是身份证号
        /// <summary>
        /// 验证是否是身份证号
        /// </summary>
        /// <param name="idCard"></param>
        /// <returns></returns>
        public static bool IsIdCard(string idCard)
        {
            try
            {
                if (string.IsNullOrEmpty(idCard))
                {
                    return false;
                }
                // Accepts 15 digits, 18 digits, or 17 digits followed by a digit or X in either
                // case; for example, 12345678901234567X matches. Only length and characters are
                // checked, not a check digit or birth date.
                Regex regex = new Regex(@"^(^\d{15}$|^\d{18}$|^\d{17}(\d|X|x))$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                return regex.IsMatch(idCard);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region 数字转为字符
        /// <summary>
        /// 数字转为大写数字
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string NumberToChinese(int number)
        {
            string str = string.Empty;
            string strnum = number.ToString();
            // The leading character picks the numeral; anything other than 1 to 9, including 0,
            // falls to 零.
            switch (strnum.Substring(0, 1))
            {
                case "1":
                    str = "一";
                    break;
                case "2":
                    str = "二";
                    break;
                case "3":
                    str = "三";
                    break;
                case "4":
                    str = "四";
                    break;
                case "5":
                    str = "五";
                    break;
                case "6":
                    str = "六";
                    break;
                case "7":
                    str = "七";
                    break;
                case "8":
                    str = "八";
                    break;
                case "9":
                    str = "九";
                    break;
                default:
                    str = "零";
                    break;
            }
            if (strnum.Length > 1)
            {
                // The unit depends only on the digit count: 2→十, 3→百, 4→千, 5→万. Lengths 6 and 7
                // reuse 十 and 百, and longer numbers get no unit.
                switch (strnum.Length)
                {
                    case 2:
                        str += "十";
                        break;
                    case 3:
                        str += "百";
                        break;
                    case 4:
                        str += "千";
                        break;
                    case 5:
                        str += "万";
                        break;
                    case 6:
                        str += "十";
                        break;
                    case 7:
                        str += "百";
                        break;
                    default:
                        str = str;
                        break;
                }
                // The remaining digits are converted recursively. int.Parse drops their leading
                // zeros, so one 零 is inserted when the second digit is 0. Trace 205: 二 then 百,
                // rest 5 with second digit 0 gives 零五, so the result is 二百零五. For 10 the rest is
                // 0, giving 一十.
                int rest = int.Parse(strnum.Substring(1, strnum.Length - 1));
                if (rest > 0)
                {
                    str += (strnum[1] == '0' ? "零" : "") + NumberToChinese(rest);
                }
            }
            return str;
        }
        #endregion
    }
}
