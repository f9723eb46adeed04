using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// ビルダー関連の拡張メソッドを扱います
    /// </summary>
    public static class BuilderExtension
    {
        /// <summary>
        /// コンテナを生成する
        /// </summary>
        public static List<T> Container<T>() => new List<T>();

        /// <summary>
        /// コンテナを生成する
        /// </summary>
        /// <param name="elements"></param>
        public static List<T> Container<T>(params T[] elements) => new List<T>(elements);

        /// <summary>
        /// 列挙からコンテナを生成する
        /// </summary>
        /// <param name="elements"></param>
        public static List<T> Container<T>(this IEnumerable<T> elements) => new List<T>(elements);

        /// <summary>
        /// 1つの文字列からコンテナを生成する
        /// </summary>
        /// <param name="element"></param>
        public static List<string> Container(this string element) => Container<string>(element);

        /// <summary>
        /// コンテナを生成する
        /// </summary>
        /// <param name="value"></param>
        public static List<string> Container(ValueType value) =>
            value.ToString().TrimStart('(').TrimEnd(')').Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries)?.Select(v => v.Trim()).ToList();

        /// <summary>
        /// バッファを生成する
        /// </summary>
        public static StringBuilder Buffer() => new StringBuilder();

        /// <summary>
        /// バッファを生成する
        /// </summary>
        public static StringBuilder Buffer(this string contents) => contents.Buffered();
    }
}
