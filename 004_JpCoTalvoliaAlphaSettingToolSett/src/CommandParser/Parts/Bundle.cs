/*
 * Holds a backlight read result and keeps the seconds in their raw type, converting them only when
 * they are read.
 */
using System;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// バックライト設定の読込結果です（1100）。
    /// </summary>
    internal class Bundle<T1, T2>
    {
        /// <summary>
        /// This is converted on each LightingSeconds read through Convert.ToInt32(object). "30"
        /// gives 30 and null gives 0, while non-numeric text throws FormatException on access, not
        /// in the constructor.
        /// </summary>
        private readonly T2 _lightingSeconds;

        /// <param name="backlightConfiguration">輝度調整（<c>Constant.BackLight</c>）</param>
        /// <param name="lightingSeconds">点灯秒数（10進の文字列）</param>
        public Bundle(T1 backlightConfiguration, T2 lightingSeconds)
        {
            BacklightConfiguration = backlightConfiguration;
            _lightingSeconds = lightingSeconds;
        }

        /// <summary>輝度調整。書込時に同じ名前で読み戻します。</summary>
        public T1 BacklightConfiguration { get; }

        /// <summary>点灯秒数。書込時に同じ名前で <c>int</c> として読み戻します。</summary>
        public int LightingSeconds => Convert.ToInt32(_lightingSeconds);
    }
}
