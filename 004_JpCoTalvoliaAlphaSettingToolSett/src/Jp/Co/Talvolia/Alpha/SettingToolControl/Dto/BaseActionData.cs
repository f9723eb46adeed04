/*
 * Base for the argument and result objects, which carry a dynamic Contents payload. The payload is
 * either an ExpandoObject read by key or any other object whose public properties are read by
 * reflection. Dictionary helpers copy the payload out, build a new ExpandoObject from key/value
 * pairs, and format it as a single string for logs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using System.Dynamic;
using System.Reflection;

using Microsoft.CSharp.RuntimeBinder;

using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Logger;

namespace Jp.Co.Talvolia.Alpha.SettingToolControl.Dto {
    /// <summary>
    /// 各イベントデータ/処理結果の基底クラス
    /// </summary>
    public abstract class BaseActionData {
        /// <summary>
        /// 空のディクショナリ
        /// </summary>
        private static readonly ImmutableDictionary<string, object> EMPTY_DICTIONARY = ImmutableDictionary.Create<string, object>();

        /// <summary>
        /// ディクショナリ型に変換した時のログ出力文字列
        /// </summary>
        protected internal string ContentsToString {
            get {
                // ToDictionary copies an ExpandoObject's keys and otherwise reads the CLR
                // properties of the object.
                IDictionary<string, object> dic = this.ToDictionary(this.Contents);
                // KeyValuePair formats as "[key, value]", so Contents { A = 1, B = "x" } gives
                // "[A, 1],[B, x]"; null Contents gives an empty string.
                return dic == null ? string.Empty : string.Join(",", dic.ToList());
            }
        }

        /// 各処理に渡されるデータ
        public virtual dynamic Contents { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal BaseActionData() {
        }
        
        /// <summary>
        /// Contentsの中に保持されたKeyValue構造のデータを取得する
        /// </summary>
        /// <param name="key">取得したい値のキー文字列</param>
        /// <returns>値。Contentsがnullの場合、指定keyが存在しない場合はnull</returns>
        public object GetValue(string key) {
            if (this.Contents == null) {
                Logger.Debug("BaseActionDataのContentsがnullです。");
                return null;
            }
            var contentsType = this.Contents.GetType();
            // Only an exact ExpandoObject is read by key here; any other object, including other
            // dictionary types, is searched for a public property named key.
            if (contentsType == typeof(ExpandoObject)) {
                object value;
                if (!(this.Contents as IDictionary<string, object>).TryGetValue(key, out value)) {
                    Logger.Debug("BaseActionDataのContentsに" + key + "が存在しません。");
                    return null;
                }
                return value;
            }
            // The lookup is case-sensitive, so "mode" does not find a property Mode.
            var property = contentsType.GetProperty(key);
            if (property == null) {
                Logger.Debug("BaseActionDataのContentsに" + key + "が存在しません。");
                return null;
            }
            return property.GetValue(this.Contents);
        }

        /// <summary>
        /// Contentsの中に保持されたKeyValue構造のデータを取得する
        /// </summary>
        /// <typeparam name="T">取得したい型</typeparam>
        /// <param name="key">取得したい値のキー文字列</param>
        /// <returns>値</returns>
        /// <exception cref="SettingToolSystemException">
        /// Contentsのデータ型と取得時の型が異なる場合</exception>
        public T GetValue<T>(string key) {
            // A missing key yields null, so a reference type T returns null while a value type T
            // throws. With Contents { Count = 5 }, GetValue<long>("Count") also throws, because a
            // boxed int cannot be unboxed as long.
            try {
                // A plain cast raises InvalidCastException on a type mismatch, and
                // NullReferenceException when a null value is cast to a value type.
                return (T)this.GetValue(key);
            } catch (System.Exception e) when (e is RuntimeBinderException || e is System.InvalidCastException || e is System.NullReferenceException) {
                throw new SettingToolSystemException("BaseActionDataのContentsの" + key + "の型が呼び出し要求の型と一致しません。");
            }
        }

        /// <summary>
        /// Contentsをディクショナリ型に変換する
        /// </summary>
        /// <returns>ディクショナリ形式表現の、指定されたオブジェクト</returns>
        public IDictionary<string, object> ContentsToDictionary() {
            // A non-null result is a fresh copy, so changing it leaves Contents untouched; for
            // null Contents the shared immutable empty dictionary is returned, and writing to it
            // raises NotSupportedException.
            return this.ToDictionary(this.Contents) as IDictionary<string, object>
                ?? EMPTY_DICTIONARY;
        }

        /// <summary>
        /// ディクショナリからContents用のオブジェクトを生成する
        /// </summary>
        /// <param name="keyValuePairs">設定する値</param>
        public dynamic DictionaryToContents(IDictionary<string, object> keyValuePairs) {
            // The result is only returned, not stored in Contents; the caller assigns it.
            var expando = new ExpandoObject();
            foreach (var kv in keyValuePairs) {
                ((IDictionary<string, object>)expando)[kv.Key] = kv.Value;
            }

            return expando;
        }
        
        /// <summary>
        /// オブジェクトをディクショナリ型に変換するメソッド
        /// </summary>
        /// <param name="obj">変換するオブジェクト</param>
        /// <returns>ディクショナリ形式表現の、指定されたオブジェクト</returns>
        protected IDictionary<string, object> ToDictionary(object obj) {
            var target = obj;
            // IDictionary payloads are copied one level deep; any other object becomes a map of
            // its readable public properties, so new { Mode = 1 } gives { "Mode": 1 }.
            return target == null ? null : target is IDictionary<string, object> dictionary ? new Dictionary<string, object>(dictionary) : ((IEnumerable<PropertyInfo>)target.GetType().GetProperties()).Where(prop => prop.CanRead).ToDictionary(prop => prop.Name, prop => prop.GetValue(obj));
        }
    }
}
