/*
 * A strip that slides a logo image across a picture box while work runs. Start loads the logo and
 * resets its position; each timer tick repaints and moves it right by DeltaX, wrapping back to
 * OriX once it reaches the picture width. Stop halts the timer and hides the picture.
 */
using System.Drawing;
using System.Windows.Forms;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Utils;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Headers.Utils
{
    /// <summary>
    /// ヘッダー直下のプログレスバー
    /// </summary>
    public partial class NxLogoProgressBar : UserControl
    {
        private Image _logo;
        /// <summary>
        /// This property can only be set; setting it writes straight into the timer.
        /// </summary>
        internal int Interval { set => UpdateTimer.Interval = value; }
        internal float OriX { get; set; }
        internal float DeltaX { get; set; } = 10;
        internal float OffsetY { get; set; }
        internal float Ratio { get; set; } = 1F;
        /// <summary>
        /// The logo's current left edge, advanced by each tick and read during painting.
        /// </summary>
        private float _x;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NxLogoProgressBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="interval"></param>
        public NxLogoProgressBar(int interval) : this()
        {
            UpdateTimer.Interval = interval;
            PicBase.Visible = false;
        }

        private void UpdateTimer_Tick(object sender, System.EventArgs e)
        {
            // Invalidate only queues a repaint, so the paint sees _x after the step. With OriX 0,
            // DeltaX 10 and a 668 px width, the painted positions run 10, 20 and so on up to 660;
            // then 670 is at least 668 and _x goes back to 0.
            PicBase.Invalidate();
            _x += DeltaX;
            if (_x >= PicBase.Width)
            {
                _x = OriX;
            }
        }

        private void PicBase_Paint(object sender, PaintEventArgs e)
        {
            // Before the first Start there is no logo to draw.
            if (_logo == null)
            {
                return;
            }
            // Ratio scales both sides; 1 draws the image at its own size.
            e.Graphics.DrawImage(_logo, _x, OffsetY, _logo.Width * Ratio, _logo.Height * Ratio);
        }

        /// <summary>
        /// プログレスバー実行開始
        /// </summary>
        internal void Start()
        {
            // The logo is fetched again on every Start, so a change of system type shows at the
            // next run.
            _logo = Constant.TerminalInfo.CurrentSystemType.GetLogoImage();
            _x = OriX;
            PicBase.Visible = true;
            UpdateTimer.Start();
        }

        /// <summary>
        /// プログレスバー実行終了
        /// </summary>
        internal void Stop()
        {
            UpdateTimer.Stop();
            PicBase.Visible = false;
        }
    }
}
