/*
 * Wraps one form so an action runs on its UI thread: Invoke blocks the caller until it finishes,
 * and calls already on that thread run directly.
 */
using System;
using System.Windows.Forms;

namespace Checkmates
{
    /// <summary>
    /// フォーム共通の処理。
    /// </summary>
    public class FormCommonFunctions
    {
        private readonly Form _form;

        public FormCommonFunctions(Form form)
        {
            _form = form;
        }

        /// <summary>
        /// フォームのスレッドで処理を実行し、終わるまで待つ。
        /// </summary>
        public void InvokeAction(Action act)
        {
            if (_form.InvokeRequired)
                _form.Invoke(act);
            else
                act();
        }
    }
}
