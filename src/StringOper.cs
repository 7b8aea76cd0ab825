/*
 * Static helpers that cut a string at the first ordinal occurrence of a marker. They differ on a
 * missing marker: GetLeftStr and GetRightStr return the whole input, while GetRightStrDel and
 * GetMidStr return an empty string.
 */
using System;

namespace Common
{
    public class StringOper
    {
        /// <summary>
        /// 取标记左边的字符串，没有标记时返回整个字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="sign">标记，取第一次出现的位置</param>
        /// <returns></returns>
        public static string GetLeftStr(string str, string sign)
        {
            // Ordinal search matches the marker character by character, without culture rules. An
            // empty sign is found at index 0, so the result is empty.
            int idx = str.IndexOf(sign, StringComparison.Ordinal);
            if (idx < 0) return str;
            return str.Substring(0, idx);
        }

        /// <summary>
        /// 取标记右边的字符串，没有标记时返回整个字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="sign">标记，取第一次出现的位置</param>
        /// <returns></returns>
        public static string GetRightStr(string str, string sign)
        {
            int idx = str.IndexOf(sign, StringComparison.Ordinal);
            if (idx < 0) return str;
            // Skips the marker itself: for "a=b" and "=", idx is 1 and the result is "b".
            return str.Substring(idx + sign.Length);
        }

        /// <summary>
        /// 取标记右边的字符串，没有标记时返回""（已读的部分丢掉）
        /// </summary>
        /// <param name="str"></param>
        /// <param name="sign">标记，取第一次出现的位置</param>
        /// <returns></returns>
        public static string GetRightStrDel(string str, string sign)
        {
            int idx = str.IndexOf(sign, StringComparison.Ordinal);
            if (idx < 0) return "";
            return str.Substring(idx + sign.Length);
        }

        /// <summary>
        /// 取两个标记之间的字符串，任一标记不存在时返回""
        /// </summary>
        /// <param name="str"></param>
        /// <param name="beginSign">开始标记</param>
        /// <param name="endSign">结束标记，取开始标记之后第一次出现的位置</param>
        /// <returns></returns>
        public static string GetMidStr(string str, string beginSign, string endSign)
        {
            int begin = str.IndexOf(beginSign, StringComparison.Ordinal);
            if (begin < 0) return "";
            begin += beginSign.Length;
            // The end marker is searched only after the begin marker. For "[x][y]" with "[" and
            // "]", begin becomes 1, end is 2 and the result is "x".
            int end = str.IndexOf(endSign, begin, StringComparison.Ordinal);
            if (end < 0) return "";
            return str.Substring(begin, end - begin);
        }

        /// <summary>
        /// 去掉字符串右边所有的指定字符
        /// </summary>
        /// <param name="str"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string DelRightChar(string str, char c)
        {
            return str.TrimEnd(c);
        }
    }
}
