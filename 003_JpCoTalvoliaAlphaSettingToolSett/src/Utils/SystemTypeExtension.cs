/*
 * Maps every system type, including undefined values, to one 120×40 blank bitmap created once, so
 * all callers share the same Image instance. The argument is never read.
 */
using System.Drawing;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Utils
{
    /// <summary>
    /// 本体のシステム種別に応じた表示物を提供します。
    /// </summary>
    public static class SystemTypeExtension
    {
        /// <summary>
        /// ロゴ画像の素材が無いため、全システム種別で共通の空白の代替画像（ヘッダのロゴ欄59pxに収まる大きさ）
        /// </summary>
        private static readonly Image PLACEHOLDER_LOGO = new Bitmap(120, 40);

        /// <summary>
        /// プログレスバーに描画するロゴ画像を取得する
        /// </summary>
        /// <param name="systemType">システム種別（未定義を含む）</param>
        /// <returns>ロゴ画像。nullは返さない</returns>
        public static Image GetLogoImage(this Constant.SystemType systemType)
        {
            return PLACEHOLDER_LOGO;
        }
    }
}
