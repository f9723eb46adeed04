using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Headers.Parts
{
    /// <summary>
    /// 共通のレイアウトを適用するViewModel
    /// </summary>
    internal class CommonHeaderViewModel : BaseHeaderViewModel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="number">画面番号</param>
        /// <exception cref="SettingToolSystemException"></exception>
        internal CommonHeaderViewModel(int number)
        {
            // 画面IDとヘッダのボタン表示定義辞書から対象の処理メソッドを抜き出す
            if (!_buttonDisplayPatternTable.TryGetValue(number, out var action))
            {
                // システムエラーを発出する
                throw new SettingToolSystemException(string.Format("指定された{0}のボタン表示について定義されていません。", number));
            }
            // ボタン定義を結果タプルで受け取る
            (ButtonType, ButtonTypeOnPost) = action();
        }
    }
}
