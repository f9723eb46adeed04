/*
 * Abstract base for header view models that holds the header's button configuration as two
 * nullable enum properties, a logout flag, and two events that PreAction and PostAction raise
 * around a screen's display. A static table maps screen numbers to one of seven shared delegates,
 * each returning a fixed (display type, post-action type) pair. CommonHeaderViewModel looks up its
 * number there, throws SettingToolSystemException when the number is absent, and assigns the pair.
 * Several numbers share one delegate, so editing a pattern changes every screen mapped to it.
 * Static initializers run in textual order, so the pattern fields must stay declared above the
 * table or it would store nulls.
 */
using System;
using System.Windows.Forms;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Headers
{
    /// <summary>
    /// ヘッダのViewModelです。
    /// </summary>
    /// <remarks>
    /// 各画面のヘッダViewModelは当クラスを継承し、デザインの処理を実装する。
    /// <para>ヘッダのボタン表示/非表示等を行う。</para>
    /// </remarks>
    internal abstract class BaseHeaderViewModel : IHeaderAction
    {
        /// <summary>
        /// 画面表示前にヘッダ更新処理の描画通知のイベントです。
        /// </summary>
        public event Action UpdateOnPreAction;

        /// <summary>
        /// 画面表示後にヘッダ更新処理の描画通知のイベントです。
        /// </summary>
        public event Action UpdateOnPostAction;

        /// <summary>
        /// ログアウトを実施しているかのフラグです。
        /// </summary>
        public bool IsTryLogout { get; set; } = false;

        /// <summary>
        /// ボタン表示時のタイプ
        /// </summary>
        internal Constant.ButtonTypeOnDisplay? ButtonType { get; set; }

        /// <summary>
        /// ボタン表示更新時のタイプ
        /// </summary>
        internal Constant.ButtonTypeOnPostAction? ButtonTypeOnPost { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal BaseHeaderViewModel()
        {
        }

        /// <summary>
        /// ヘッダのボタン更新用のデリゲート
        /// </summary>
        protected static readonly Func<(Constant.ButtonTypeOnDisplay, Constant.ButtonTypeOnPostAction)> _buttonStatePattern1 =
            () => (Constant.ButtonTypeOnDisplay.READ_WRITE_DISPLAY, Constant.ButtonTypeOnPostAction.NONE);

        /// <summary>
        /// ヘッダのボタン更新用のデリゲート
        /// </summary>
        protected static readonly Func<(Constant.ButtonTypeOnDisplay, Constant.ButtonTypeOnPostAction)> _buttonStatePattern2 =
            () => (Constant.ButtonTypeOnDisplay.READ_WRITE_DISPLAY, Constant.ButtonTypeOnPostAction.ADD_COPY_BUTTON);

        /// <summary>
        /// ヘッダのボタン更新用のデリゲート
        /// </summary>
        protected static readonly Func<(Constant.ButtonTypeOnDisplay, Constant.ButtonTypeOnPostAction)> _buttonStatePattern3 =
            () => (Constant.ButtonTypeOnDisplay.ONLY_READ_DISPLAY, Constant.ButtonTypeOnPostAction.ADD_COPY_BUTTON);

        /// <summary>
        /// ヘッダのボタン更新用のデリゲート
        /// </summary>
        protected static readonly Func<(Constant.ButtonTypeOnDisplay, Constant.ButtonTypeOnPostAction)> _buttonStatePattern4 =
            () => (Constant.ButtonTypeOnDisplay.ONLY_READ_DISPLAY, Constant.ButtonTypeOnPostAction.NONE);

        /// <summary>
        /// ヘッダのボタン更新用のデリゲート
        /// </summary>
        protected static readonly Func<(Constant.ButtonTypeOnDisplay, Constant.ButtonTypeOnPostAction)> _buttonStatePattern5 =
            () => (Constant.ButtonTypeOnDisplay.ONLY_READ_DISPLAY, Constant.ButtonTypeOnPostAction.ADD_WRITE_BUTTON);

        /// <summary>
        /// ヘッダのボタン更新用のデリゲート
        /// </summary>
        protected static readonly Func<(Constant.ButtonTypeOnDisplay, Constant.ButtonTypeOnPostAction)> _buttonStatePattern6 =
            () => (Constant.ButtonTypeOnDisplay.ONLY_WRITE_DISPLAY, Constant.ButtonTypeOnPostAction.NONE);

        /// <summary>
        /// ヘッダのボタン更新用のデリゲート
        /// </summary>
        protected static readonly Func<(Constant.ButtonTypeOnDisplay, Constant.ButtonTypeOnPostAction)> _buttonStatePattern7 =
            () => (Constant.ButtonTypeOnDisplay.IMMEDIATELY_READ, Constant.ButtonTypeOnPostAction.ADD_WRITE_BUTTON);

        /// <summary>
        /// 画面IDとヘッダのボタン表示定義のディクショナリー
        /// </summary>
        protected static readonly System.Collections.Generic.IDictionary<int, Func<(Constant.ButtonTypeOnDisplay, Constant.ButtonTypeOnPostAction)>>
            _buttonDisplayPatternTable = new System.Collections.Generic.Dictionary<int, Func<(Constant.ButtonTypeOnDisplay, Constant.ButtonTypeOnPostAction)>>()
            {
                {1010, _buttonStatePattern1 },
                {1020, _buttonStatePattern2 },
                {1030, _buttonStatePattern1 },
                {1040, _buttonStatePattern1 },
                {1051, _buttonStatePattern2 },
                {1052, _buttonStatePattern3 },
                {1060, _buttonStatePattern1 },
                {1070, _buttonStatePattern1 },
                {1080, _buttonStatePattern1 },
                {1090, _buttonStatePattern1 },
                {1100, _buttonStatePattern1 },
                {1110, _buttonStatePattern4 },
                {1120, _buttonStatePattern5 },
                {1130, _buttonStatePattern5 },
                {1140, _buttonStatePattern5 },
                {2010, _buttonStatePattern1 },
                {2020, _buttonStatePattern2 },
                {2030, _buttonStatePattern5 },
                {2041, _buttonStatePattern5 },
                {2042, _buttonStatePattern4 },
                {2043, _buttonStatePattern5 },
                {2044, _buttonStatePattern5 },
                {2050, _buttonStatePattern1 },
                {2060, _buttonStatePattern7 },
                {2070, _buttonStatePattern5 },
                {2080, _buttonStatePattern5 },
                {2090, _buttonStatePattern4 },
                {2100, _buttonStatePattern5 },
                {2110, _buttonStatePattern5 },
                {2121, _buttonStatePattern5 },
                {2122, _buttonStatePattern5 },
                {2123, _buttonStatePattern5 },
                {3010, _buttonStatePattern1 },
                {3021, _buttonStatePattern1 },
                {3022, _buttonStatePattern1 },
                {3023, _buttonStatePattern1 },
                {4010, _buttonStatePattern6 },
                {4020, _buttonStatePattern6 },
                {4030, _buttonStatePattern6 },
                {4040, _buttonStatePattern6 },
                {4050, _buttonStatePattern6 }
            };

        /// <summary>
        /// 事前処理のアクション
        /// </summary>
        internal virtual void PreAction()
        {
            // The null-conditional call makes this a no-op when nothing has subscribed. Otherwise
            // handlers run synchronously in subscription order, and an exception from one
            // propagates to the caller and skips the remaining handlers. An override that does not
            // call base stops the event from being raised.
            this.UpdateOnPreAction?.Invoke();
        }

        /// <summary>
        /// 事後処理のアクション
        /// </summary>
        internal virtual void PostAction()
        {
            // UpdateOnPostAction follows the same rules as UpdateOnPreAction, and the two events
            // are independent: PostAction does not call PreAction, so a subscriber that needs both
            // stages must subscribe to both. ButtonType and ButtonTypeOnPost stay null until a
            // subclass constructor assigns them, so handlers that read them should allow for null.
            this.UpdateOnPostAction?.Invoke();
        }
    }
}
