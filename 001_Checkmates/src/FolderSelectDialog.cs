using System;
using System.Windows.Forms;

namespace Checkmates
{
    /// <summary>
    /// フォルダ選択ダイアログ。Path に初期フォルダを入れ、選択したフォルダが返る。
    /// </summary>
    public class FolderSelectDialog
    {
        /// <summary>
        /// 選択フォルダ
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Answers in place of the user when set (the initial folder in, the chosen folder out,
        /// null for cancel); used where no one can work the dialog, as in the tests.
        /// </summary>
        internal static Func<string, string> Answer;

        public DialogResult ShowDialog()
        {
            if (Answer != null)
            {
                var path = Answer(Path);
                if (path == null) return DialogResult.Cancel;
                Path = path;
                return DialogResult.OK;
            }

            using (var fbd = new FolderBrowserDialog())
            {
                fbd.Description = "フォルダを選択して下さい。";
                fbd.SelectedPath = Path;
                fbd.ShowNewFolderButton = true;
                var ret = fbd.ShowDialog();
                if (ret == DialogResult.OK)
                    Path = fbd.SelectedPath;
                return ret;
            }
        }
    }
}
