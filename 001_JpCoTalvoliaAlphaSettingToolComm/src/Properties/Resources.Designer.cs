namespace Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Resources.resx の文字列を参照する厳密に型指定されたリソースクラスです。
    /// </summary>
    public class Resources
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager => _resourceManager ??= new ResourceManager("Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties.Resources", typeof(Resources).Assembly);

        public static CultureInfo Culture { get; set; }

        /// <summary>指令に失敗しました。</summary>
        public static string ReadWriteFail => ResourceManager.GetString(nameof(ReadWriteFail), Culture);

        /// <summary>端末種類が不正です。</summary>
        public static string TerminalTypeIsInvalid => ResourceManager.GetString(nameof(TerminalTypeIsInvalid), Culture);

        /// <summary>内線番号が存在しません。</summary>
        public static string ExtensionNumberIsNothing => ResourceManager.GetString(nameof(ExtensionNumberIsNothing), Culture);

        /// <summary>予約番号のため指定できません。</summary>
        public static string ExtensionNumberIsReservedNumber => ResourceManager.GetString(nameof(ExtensionNumberIsReservedNumber), Culture);

        /// <summary>Webデータ設定が禁止されています。</summary>
        public static string WebDataSettingIsBanned => ResourceManager.GetString(nameof(WebDataSettingIsBanned), Culture);

        /// <summary>指定端末に有効な回線キーがありません。</summary>
        public static string ValidLineKeyISNothingOnSpecifiedTerminal => ResourceManager.GetString(nameof(ValidLineKeyISNothingOnSpecifiedTerminal), Culture);

        /// <summary>指定端末に有効なワンタッチキーがありません。</summary>
        public static string ValidOneTouchKeyOnSpecifiedTerminal => ResourceManager.GetString(nameof(ValidOneTouchKeyOnSpecifiedTerminal), Culture);

        /// <summary>ファームウェアの確認に失敗しました。</summary>
        public static string FirmwareCheckError => ResourceManager.GetString(nameof(FirmwareCheckError), Culture);

        /// <summary>外部（自動アナウンス）が設定されているため変更できません。</summary>
        public static string NotChangeExternalError => ResourceManager.GetString(nameof(NotChangeExternalError), Culture);

        /// <summary>パスワードが正しくありません。</summary>
        public static string PasswordIsIncorrect => ResourceManager.GetString(nameof(PasswordIsIncorrect), Culture);

        /// <summary>本体との通信に失敗しました。再度ログインしてください。</summary>
        public static string SocketExceptionInLogin => ResourceManager.GetString(nameof(SocketExceptionInLogin), Culture);

        /// <summary>設定ツール</summary>
        public static string MessageForCaption => ResourceManager.GetString(nameof(MessageForCaption), Culture);

        /// <summary>指定できる送信先の数を超えています。</summary>
        public static string SpecifiedDestinationCountIsOver => ResourceManager.GetString(nameof(SpecifiedDestinationCountIsOver), Culture);

        /// <summary>内線番号が入力されていません。</summary>
        public static string ExtensionNumberNotEntered => ResourceManager.GetString(nameof(ExtensionNumberNotEntered), Culture);

        /// <summary>読出し後に内線番号が変更されています。再度読出しを行ってください。</summary>
        public static string ExtensionNumberHasChanged => ResourceManager.GetString(nameof(ExtensionNumberHasChanged), Culture);

        /// <summary>メッセージに使用できない文字（バックスペース、タブ、半角カンマ）が含まれています。</summary>
        public static string InvalidMessageIsContained => ResourceManager.GetString(nameof(InvalidMessageIsContained), Culture);

        /// <summary>メッセージの文字数が上限を超えています。</summary>
        public static string MessageCountOver => ResourceManager.GetString(nameof(MessageCountOver), Culture);

        /// <summary>入力できない文字が含まれています。</summary>
        public static string NotPossibleToEnterCharacterOfHalfWidth => ResourceManager.GetString(nameof(NotPossibleToEnterCharacterOfHalfWidth), Culture);

        /// <summary>IPアドレスとユーザーを入力してください。</summary>
        public static string LoginInputNotEntered => ResourceManager.GetString(nameof(LoginInputNotEntered), Culture);

        /// <summary>ログインに失敗しました。</summary>
        public static string LoginFailed => ResourceManager.GetString(nameof(LoginFailed), Culture);

        /// <summary>対応していない本体のバージョンです。</summary>
        public static string SystemVersionIsNotSupported => ResourceManager.GetString(nameof(SystemVersionIsNotSupported), Culture);

        /// <summary>本体に接続できません。IPアドレスを確認してください。</summary>
        public static string UnitConnectionFailed => ResourceManager.GetString(nameof(UnitConnectionFailed), Culture);
    }
}
