/*
 * Shows a small dialog for editing two thresholds, each held in a trackbar limited to 1–15 and
 * mirrored in a numeric text box. On load both values come from Common and the window position is
 * restored from the stored settings. Slider moves rewrite the text box, and Enter in a text box
 * moves the slider. Registering copies the slider values back to Common and the ini file, and
 * every close stores the window position.
 */
using System;
using System.Windows.Forms;
using Checkmates.Source;

namespace Checkmates
{
    public partial class ImageCaptureThreshold : Form
    {
        #region 開発者が独自に追加したメソッド
        /// <summary>
        /// 初期化してかないとをView表示できなかため、コンストラクタを再定義
        /// </summary>
        public ImageCaptureThreshold() : base()
        {
            // 好きなタイミングでControlの初期化処理を呼ぶ
            InitializeComponent();
        }
        #endregion

        #region コントロールの初期動作
        /// <summary>
        /// Form読み込み時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageCaptureThreshold_Load(object sender, EventArgs e)
        {
            // Common.閾値 and Common.差分閾値 must lie within 1–15, because TrackBar.Value rejects
            // values outside Minimum..Maximum. The text is set directly as well because
            // ValueChanged does not fire when the value is already 1.
            txtShikii.Text = Common.閾値.ToString();
            tkbShikii.Value= Common.閾値;
            txtDefShikii.Text = Common.差分閾値.ToString();
            tkbDefShikii.Value = Common.差分閾値;

            // Runs after the controls are filled, so a bad stored position only affects placement,
            // not the values.
            GetWindowPos();
        }

        /// <summary>
        /// ウィンドウの位置を取得
        /// </summary>
        private void GetWindowPos()
        {
            // Reads the value saved on close as "x,y". Anything missing or malformed falls back to
            // centering on the parent.
            string str = Common.SystemGet("ImageCaptureThreshold=");

            if (string.IsNullOrEmpty(str))
            {
                this.CenterToParent();
                return;
            }

            // Exactly two parts are required. For example, "100,200" gives x=100 and y=200, while
            // "100" or "1,2,3" centers the window.
            string[] point = str.Split(',');
            if (point.Length != 2)
            {
                this.CenterToParent();
                return;
            }

            int x;
            if (!int.TryParse(point[0], out x))
            {
                this.CenterToParent();
                return;
            }

            int y;
            if (!int.TryParse(point[1], out y))
            {
                this.CenterToParent();
                return;
            }

            // Both coordinates parsed, so the form is placed at them and centering is skipped.
            Left = x;
            Top = y;
            this.StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// Trackbarの値変更時の動作。テキストボックスの値を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tkbShikii_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the text box in step with every slider change, including the ones made by the
            // Enter handler.
            this.txtShikii.Text = this.tkbShikii.Value.ToString();
        }

        /// <summary>
        /// Trackbarの値変更時の動作。テキストボックスの値を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tkbDefShikii_ValueChanged(object sender, EventArgs e)
        {
            this.txtDefShikii.Text = this.tkbDefShikii.Value.ToString();
        }

        /// <summary>
        /// テキストボックスでのEnter入力時にスライダーの値変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtShikii_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter commits the typed value. Other keys are left to the text box.
            if (e.KeyChar != '\r')
            {
                return;
            }

            int chk;

            // Text that is not an integer, such as an empty box, is replaced by the current slider
            // value, and the slider stays unchanged.
            if (!Int32.TryParse(this.txtShikii.Text, out chk))
            {
                this.txtShikii.Text = this.tkbShikii.Value.ToString();
            }
            else if (chk > this.tkbShikii.Maximum)
            {
                // Out-of-range input is clamped, e.g. 20 becomes 15. The clamped value is written
                // back into the text box below, also when the slider already held it.
                this.tkbShikii.Value = this.tkbShikii.Maximum;
            }
            else if (chk < this.tkbShikii.Minimum)
            {
                // Values below the range are raised, for example 0 becomes 1.
                this.tkbShikii.Value = this.tkbShikii.Minimum;
            }
            else
            {
                this.tkbShikii.Value = chk;
            }
            // Rewrites the text even when the slider did not move, so the box always shows the
            // committed value.
            this.txtShikii.Text = this.tkbShikii.Value.ToString();
        }

        /// <summary>
        /// テキストボックスでのEnter入力時にスライダーの値変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDefShikii_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
            {
                return;
            }

            int chk;

            // Same handling as the first box, applied to the second threshold and its slider.
            if (!Int32.TryParse(this.txtDefShikii.Text, out chk))
            {
                this.txtDefShikii.Text = this.tkbDefShikii.Value.ToString();
            }
            else if (chk > this.tkbDefShikii.Maximum)
            {
                // Values above 15 are lowered to 15. Values below 1 in the next branch are raised
                // to 1.
                this.tkbDefShikii.Value = this.tkbDefShikii.Maximum;
            }
            else if (chk < this.tkbDefShikii.Minimum)
            {
                this.tkbDefShikii.Value = this.tkbDefShikii.Minimum;
            }
            else
            {
                this.tkbDefShikii.Value = chk;
            }
            // Normalises the box to the slider value, for example "07" becomes "7".
            this.txtDefShikii.Text = this.tkbDefShikii.Value.ToString();
        }

        /// <summary>
        /// 閾値を登録する（iniファイルにも保存する）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRegist_Click(object sender, EventArgs e)
        {
            // Takes the slider values, not the text, so text typed without pressing Enter is not
            // registered.
            Common.閾値 = this.tkbShikii.Value;
            Common.WriteIni("SHIKII", this.tkbShikii.Value.ToString(), null);
            Common.差分閾値 = this.tkbDefShikii.Value;
            Common.WriteIni("DIFFSHIKII", this.tkbDefShikii.Value.ToString(), null);
        }

        /// <summary>
        /// 「登録して終了」ボタン押下時の動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRegistAndClose_Click(object sender, EventArgs e)
        {
            // Registers first, then closes. Closing also triggers the position save in FormClosed.
            this.btnRegist_Click(sender, e);
            this.btnCancel_Click(sender, e);
        }

        /// <summary>
        /// 「キャンセルボタン」押下時の動作（画面を閉じる）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 画像取り込み閾値設定画面が閉じられる時に発生（画面の位置を保存する）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageCaptureThreshold_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, including the cancel button and the title bar, and writes the
            // "x,y" string that GetWindowPos parses.
            Common.WriteIni("ImageCaptureThreshold", string.Format("{0},{1}", this.Left, this.Top), null);
        }
        #endregion
    }
}

namespace Checkmates.Source
{
}
