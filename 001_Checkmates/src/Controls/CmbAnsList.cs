using System;
using System.IO;
using System.Windows.Forms;

namespace Checkmates.Controls
{
    public class CmbAnsList: ComboBox
    {
        // 解答リスト
        public bool InitCombo(string cnfName)
        {
            Items.Clear();
            // Blank first entry allows choosing no answer file.
            Items.Add("");
            try
            {
                // Matches files named "<setup>_<answer>.ans" in the root folder.
                foreach (string fname in Directory.GetFiles(Common.RootPath, cnfName + "_*.ans"))
                {
                    string ansname = Path.GetFileNameWithoutExtension(fname);
                    // Drops the setup name plus the separator, e.g. "exam1_A" with
                    // "exam1" gives "A".
                    ansname = ansname.Substring(cnfName.Length + 1);
                    Items.Add(ansname);
                }
            }
            catch (Exception ex)
            {
                // Any I/O failure is shown and reported as false.
                Common.MessageBoxEx(ex, "");
                return false;
            }
            return true;
        }
    }
}
