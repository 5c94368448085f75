/*
 * Swallows every keystroke except digits 0–9 and control characters by marking it handled before
 * the base handler runs.
 */
using System.Windows.Forms;

namespace Checkmates.Controls
{
    /// <summary>
    /// 数字だけを入力できるテキストボックス（Enter・BackSpace などの制御文字は通す）
    /// </summary>
    public class NumericTextBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
