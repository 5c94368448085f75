/*
 * Drives a three-level navigator over folders under Legacy.RootPath: exams in the top grid, groups
 * of the chosen exam in the middle grid, and subject folders of the chosen group in the bottom
 * grid. When a row is selected in the top or middle grid, the handlers rebuild the LayerPosition
 * path of each lower level from the root plus the selected keys. Whenever a level raises
 * EvChanged, the handler wired in the constructor rebinds that level's grid through InvokeAction.
 * UpdateBottom fills each subject row from its folder's Read.omr header and its image count, and
 * the 取込 button hands one subject folder to Legacy.StartOneShot.
 */
using Checkmates.Navigator.Core;
using GeneralClass;
using ImageAnalysis;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Checkmates.Navigator
{
    public partial class Starter : Form
    {
        Core.Console Console { get; set; }
        LegacyProvider Legacy { get; set; }
        Lv1 Lv1Class { get; set; }
        Lv2 Lv2Class { get; set; }
        Lv3 Lv3Class { get; set; }

        /// <summary>
        /// Invoke blocks the calling thread until act has run on the UI thread, so events raised
        /// off that thread, such as Legacy's progress, can safely rebind the grids.
        /// </summary>
        void InvokeAction(Action act)
        {
            if (InvokeRequired)
            {
                Invoke(act);
            }
            else
            {
                act();
            }
        }

        /// <summary>
        /// Lv1 is built after Legacy because its root is Legacy.RootPath; Lv2 and Lv3 start with an
        /// empty position until Form1_Load or a selection sets one.
        /// </summary>
        internal Starter(MainMenu frmMain)
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;

            Console = new Core.Console(frmMain);
            Legacy = new LegacyProvider(frmMain);
            Legacy.EvProgress += UpdateBottom;
            Lv3Class = new Lv3("", this);
            Lv3Class.EvChanged += UpdateBottom;
            Lv2Class = new Lv2("", this);
            Lv2Class.EvChanged += UpdateMiddle;
            Lv1Class = new Lv1(Legacy.RootPath, this);
            Lv1Class.EvChanged += UpdateTop;
        }

        void UpdateTop(object sender, GenericEventArgs<string> e)
        {
            InvokeAction(() =>
            {
                dgvLv1.DataSource = new BindingSource(Lv1Class.Get().Item2, null);
            });
        }

        void UpdateMiddle(object sender, GenericEventArgs<string> e)
        {
            InvokeAction(() =>
            {
                // The BindingSource gives one row per pair, bound by name to the Key and hidden
                // Value columns of dgvLv2.
                dgvLv2.DataSource = new BindingSource(Lv2Class.Get().Item2, null);
            });
        }

        void UpdateBottom(object sender, GenericEventArgs<string> e)
        {
            InvokeAction(() => UpdateBottom());
        }

        /// <summary>
        /// The rebuild always covers every subject row; it runs both on Lv3 changes and on each
        /// Legacy progress event.
        /// </summary>
        void UpdateBottom()
        {
            var data = Lv3Class.Get().Item2;

            // The table is bound before its cells are written, so the values set in the loop below
            // appear through the binding.
            dgvLv3.DataSource = data;

            for (int i = 0; i < data.Rows.Count; i++)
            {
                var header = Checkmates.Reader.FileReader.Read(Lv3Class.LayerPosition + "\\" + data.Rows[i][0] + "\\Read.omr", null);
                // Only the first line of Read.omr is used, and it must have at least nine
                // comma-separated fields.
                var line = header[0].Split(',');

                data.Rows[i][1] = line[0];
                // Field 7 loses a prefix the length of field 0: with "A4" and "A4key", the cell
                // gets "key".
                data.Rows[i][2] = line[7].Substring(line[0].Length);
                data.Rows[i][3] = line[8];

                var count = System.IO.Directory.GetFiles(Lv3Class.LayerPosition + "\\" + data.Rows[i][0], "*.jpg").Count();
                // A sheet set to 両面 yields two images per answer sheet, so the count is halved
                // with integer division: 9 images give 4.
                if (Common.GetStringData(Common.RootPath + Path.DirectorySeparatorChar + "OMR_" + line[0] + ".ini", "シート設定") != "両面")
                {
                    data.Rows[i][4] = count.ToString();
                }
                else
                {
                    data.Rows[i][4] = (count / 2).ToString();
                }
            }
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            examYear.Text = Common.FourDigitYear;
            var dic = Lv1Class.Get().Item2;
            dgvLv1.Rows.Clear();

            foreach (var key in dic.Keys)
            {
                dgvLv1.Rows.Add(key);
            }
            var temp1 = dic.ToArray();
            // A new root has no exam yet: the lists stay empty until one is made.
            if (temp1.Length == 0) return;
            // At least one entry is needed at each level below. An empty level throws on index 0.
            Lv2Class.LayerPosition = Legacy.RootPath + "\\" + temp1[0].Key;

            dic = Lv2Class.Get().Item2;
            var temp2 = dic.ToArray();
            Lv3Class.LayerPosition = Legacy.RootPath + "\\" + temp1[0].Key + "\\" + temp2[0].Key;
        }

        private void btn_PrevYear_Click(object sender, EventArgs e)
        {
            // int.Parse throws if the year box holds non-numeric text.
            int year = int.Parse(examYear.Text);
            // Together with the next button, this keeps the year between 2021 and 2026.
            if (year > 2021)
            {
                year -= 1;
                examYear.Text = year.ToString("0000");
            }
        }

        private void btn_nextYear_Click(object sender, EventArgs e)
        {
            int year = int.Parse(examYear.Text);
            if (year < 2026)
            {
                year += 1;
                examYear.Text = year.ToString("0000");

            }
        }

        private void dgvLv1_SelectionChanged(object sender, EventArgs e)
        {
            var dic = Lv1Class.Get().Item2;
            var temp1 = dic.ToArray();

            // When no row is current, the first exam is used.
            int index1 = 0;

            if (dgvLv1.CurrentRow != null)
            {
                index1 = dgvLv1.CurrentRow.Index;
            }
            Lv2Class.LayerPosition = Legacy.RootPath + "\\" + temp1[index1].Key;

            dic = Lv2Class.Get().Item2;
            var temp2 = dic.ToArray();
            // The bottom level always moves to the first group of the newly chosen exam.
            Lv3Class.LayerPosition = Legacy.RootPath + "\\" + temp1[index1].Key + "\\" + temp2[0].Key;
        }

        private void dgvLv2_SelectionChanged(object sender, EventArgs e)
        {
            var dic = Lv1Class.Get().Item2;
            var temp1 = dic.ToArray();

            int index1 = 0;
            int index2 = 0;
            // No exam yet on a new root
            if (temp1.Length == 0) return;

            if (dgvLv1.CurrentRow != null)
            {
                index1 = dgvLv1.CurrentRow.Index;
            }
            Lv2Class.LayerPosition = Legacy.RootPath + "\\" + temp1[index1].Key;

            dic = Lv2Class.Get().Item2;
            var temp2 = dic.ToArray();

            // The middle grid's current row can point past the fresh group list. It is clamped to
            // the last entry: with 3 groups and row 5, index 2 is used.
            if (dgvLv2.CurrentRow == null)
            {
                index2 = 0;
            }
            else if (temp2.Length <= dgvLv2.CurrentRow.Index)
            {
                index2 = temp2.Length - 1;
            }
            else
            {
                index2 = dgvLv2.CurrentRow.Index;
            }
            Lv3Class.LayerPosition = Legacy.RootPath + "\\" + temp1[index1].Key + "\\" + temp2[index2].Key;
        }

        private void dgvLv3_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // 取込: the chosen subject folder is read, then processed, reviewed and scored
            if (e.RowIndex < 0 || e.ColumnIndex != Scan.Index) return;
            // The Subject cell holds the subject's folder name under the current group path.
            Legacy.StartOneShot(Lv3Class.LayerPosition + "\\" + dgvLv3.Rows[e.RowIndex].Cells[Subject.Index].Value);
        }

        private void dgvLv1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var dataGridView = (DataGridView)sender;
        }

    }



}
