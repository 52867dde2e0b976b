/*
 * Looks up user-facing message text by key in a fixed, read-only table of Japanese strings.
 */
using System.Collections.Generic;

namespace RENMETEC
{
    /// <summary>
    /// メッセージ文字列の表
    /// </summary>
    public static class LangSys
    {
        // キーとメッセージの表
        private static readonly Dictionary<string, string> table = new Dictionary<string, string>
        {
            { "_CI_PARTS_COUNT_UP", "パーツ数が上限を超えたため、一部のパーツをコピーできませんでした。" },
        };

        /// <summary>
        /// キーに対応するメッセージを返す
        /// </summary>
        /// <param name="key">メッセージのキー</param>
        /// <returns>メッセージ</returns>
        public static string RP(string key)
        {
            // An unknown key throws KeyNotFoundException and a null key throws
            // ArgumentNullException, so no fallback text is ever returned.
            return table[key];
        }
    }
}
