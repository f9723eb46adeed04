/*
 * Read results for the automatic reboot flag and the individual address book counts, each stored
 * once and exposed read-only.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// システム再起動（自動）設定の読出結果です（2070）。
    /// </summary>
    /// <typeparam name="T">設定値の型</typeparam>
    internal class SystemRebootSetting<T>
    {
        /// <summary>
        /// The flag type is left open, and the constructor stores the value without conversion.
        /// </summary>
        public SystemRebootSetting(T automaticGrantFlg)
        {
            AutomaticGrantFlg = automaticGrantFlg;
        }

        /// <summary>自動設定フラグ（true：自動、false：手動）。</summary>
        public T AutomaticGrantFlg { get; }
    }

    /// <summary>
    /// 個別アドレス帳の設定の読出結果です（2080）。
    /// </summary>
    /// <typeparam name="T">設定値の型</typeparam>
    internal class IndividualAddressResponseSetting<T>
    {
        /// <summary>
        /// Both counts share one type parameter, so Box1 and Box2 always have the same type.
        /// </summary>
        public IndividualAddressResponseSetting(T box1, T box2)
        {
            Box1 = box1;
            Box2 = box2;
        }

        /// <summary>テーブル登録数。</summary>
        public T Box1 { get; }

        /// <summary>IP登録数。</summary>
        public T Box2 { get; }
    }
}
