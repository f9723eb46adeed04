using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
	/// <summary>
	/// コレクションに関する拡張子を保持します
	/// </summary>
	public static class CollectionExtension
	{
		/// <summary>
		/// リストを連結する
		/// </summary>
		public static string Chain<T>(this IEnumerable<T> list, string delimeter = "") => string.Join(delimeter, list ?? Enumerable.Empty<T>());

		/// <summary>
		/// 文字列をリストに変換する
		/// </summary>
		/// <param name="contents">内容</param>
		/// <param name="delimeter">区切り文字</param>
		public static IEnumerable<T> Unchain<T>(this string contents, string delimeter = "") =>
			contents?.Split(new[] { delimeter }, StringSplitOptions.RemoveEmptyEntries)?.OfType<T>() ?? Enumerable.Empty<T>();

		/// <summary>
		/// 文字列を文字列のリストに変換する
		/// </summary>
		public static IEnumerable<string> Unchain(this string contents, string delimeter = "") => contents.Unchain<string>(delimeter);

		/// <summary>
		/// 文字列を文字列のリストに変換する(区切りの間の文字がEmptyでも有効化して分割する)
		/// </summary>
		public static IEnumerable<string> UnchainIncludingEmpty(this string contents, string delimeter = "") => contents.UnchainIncludingEmpty<string>(delimeter);

		/// <summary>
		/// 文字列をリストに変換する(区切りの間の文字がEmptyでも有効化して分割する)
		/// </summary>
		/// <param name="contents">内容</param>
		/// <param name="delimeter">区切り文字</param>
		public static IEnumerable<T> UnchainIncludingEmpty<T>(this string contents, string delimeter = "") =>
			contents?.Split(new[] { delimeter }, StringSplitOptions.None)?.OfType<T>() ?? Enumerable.Empty<T>();

        /// <summary>
        /// リストを追加する
        /// </summary>
        /// <param name="source">リストに追加する親リスト</param>
        /// <param name="elements">連結するリストの要素</param>
		public static List<T> Append<T>(this List<T> source, params T[] elements)
		{
			// A null or empty elements array leaves source untouched, and the same list instance
			// is returned either way.
			if (elements == null || elements.Length == 0)
			{
				return source;
			}
			// This adds to the caller's list in place rather than to a copy.
			source.AddRange(elements.ToList());
			return source;
		}

		/// <summary>
		/// 文字列リストを連結する
		/// </summary>
		/// <param name="source">バッファ</param>
		/// <param name="appendDelimiter">入力値の先頭につける文字</param>
		/// <param name="chainDelimiter">連結の際につける文字</param>
		/// <param name="contents">入力値</param>
		public static StringBuilder Chain<T>(this StringBuilder source, string apppendDelimiter = "", string chainDelimiter = "", params T[] contents) =>
			contents == null || contents.Length == 0 ? source : source.Append(apppendDelimiter).Append(string.Join(chainDelimiter, contents));

		/// <summary>
		/// 文字列リストを連結して文字列に変換する
		/// </summary>
		/// <param name="source">連結元</param>
		/// <param name="appendDelimiter">入力値の先頭につける文字</param>
		/// <param name="chainDelimiter">連結の際につける文字</param>
		/// <param name="contents">入力値</param>
		public static string ChainToString<T>(this StringBuilder source, string apppendDelimiter = "", string chainDelimiter = "", params T[] contents) =>
			Chain(source, apppendDelimiter, chainDelimiter, contents).ToString();

		/// <summary>
		/// 文字列型インスタンスに変換する
		/// </summary>
		/// <param name="source">連結元</param>
		public static StringBuilder Buffered(this string source) => new StringBuilder(source);

		/// <summary>
		/// 列挙型を,区切りの文字列に変換する
		/// </summary>
		/// <param name="values">対象の列挙型</param>
		public static string Chain(this ValueType values, string delimeter = ",")
		{
			// An enum's ToString gives names separated by ", ", so each name is split out and
			// rejoined with the delimiter. The parentheses are trimmed so tuple text such as "(1,
			// 2)" splits the same way.
			var valueDate = values.ToString().TrimStart('(').TrimEnd(')').Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()); 

			return string.Join(delimeter, valueDate);
		}

		/// <summary>
		/// 列挙型を文字列配列に変換する
		/// </summary>
		/// <param name="values">対象の列挙型</param>
		public static IEnumerable<string> Unchain(this ValueType values) =>
			values.ToString().TrimStart('(').TrimEnd(')').Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries)?.Select(v => v.Trim()) ?? null;
	}
}
