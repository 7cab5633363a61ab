/*
 * Splits text one token at a time: each PopToken call trims the ref string, drops one leading
 * delimiter, returns the text before the next delimiter and leaves the rest in the ref string, so
 * repeated calls walk through it until it is empty.
 */
using System;
using System.Collections.Generic;


namespace Sketch.Interface
{
    /// <summary>
    /// Summary description for Global.
    /// </summary>
    public class Global
    {
        /// <summary>
        /// constructor
        /// </summary>
        private Global()
        {
        }
        #region 字符拆分
        /// <summary>
        /// 字符拆分-字符char
        /// </summary>
        /// <param name="str">待拆字符</param>
        /// <param name="delimiter">分隔符.char类型</param>
        /// <returns>提取的字符</returns>
        public static string PopToken(ref string str, char delimiter)
        {
            return PopToken(ref str, delimiter.ToString());
        }
        /// <summary>
        /// 字符拆分-字符串
        /// </summary>
        /// <param name="str">待拆字符</param>
        /// <param name="delimiter">分隔符.字符串类型</param>
        /// <returns>提取的字符</returns>
        public static string PopToken(ref string str, string delimiter)
        {
            // A null string comes back as null and an empty string comes back as itself, which
            // ends a token loop.
            if (str == null || str.Equals(""))
                return str;

            // 先清除前后空格
            str = str.Trim();
            // 如果字符串前端就是delimiter，那就删除它
            if (str.IndexOf(delimiter) == 0)
            {
                // Only one leading delimiter is removed, so ",,b" becomes ",b", the next lookup
                // finds the delimiter at position 0, and the call returns an empty token while
                // leaving "b".
                str = str.Remove(0, delimiter.Length);
                str = str.TrimStart(null);
            }
            // 找到第一个delimiter出现的位置
            int delimPos = str.IndexOf(delimiter);

            string sVal = "";
            // 字符串中没有delimiter, 那这就是个单词
            if (delimPos == -1)
            {
                // When no delimiter is left, the whole remainder is the last token and the ref
                // string is emptied.
                sVal = str;
                str = "";
                return sVal;
            }
            else if (delimPos != 0)
            {
                sVal = str.Substring(0, delimPos);
            }
            // 把从0到delimPos还有delimiter的length去掉
            str = str.Remove(0, delimPos + delimiter.Length);

            return sVal;
        }
        #endregion
    }
}
