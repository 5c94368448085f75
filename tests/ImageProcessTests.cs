/*
 * Runs the ImageProcess form on a temporary root and checks the .mak files and grid rows it
 * produces. MakeJob writes a sheet definition and a job folder, and WriteRanks adds a jpg stub
 * and, if ranks are given, a rank text for each sheet. One test selects the job in the tree and
 * clicks btnProcess, and the other calls RunJob directly with required files removed. Both tests
 * set static Common values such as RootPath, and both close the form and delete the root in
 * finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Checkmates;
using Xunit;

namespace Checkmates.Tests
{
    public class ImageProcessTests
    {
        /// <summary>
        /// Code page 932 (Shift-JIS) is used for the ini and rank texts, and also for reading the
        /// .mak output back.
        /// </summary>
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);

        // 3項目×3セルの帳票 S1 と、ルート以下の業務フォルダを作る
        private static string MakeJob(string root)
        {
            // RootPath must be set first, because the ini sits directly under the root and the job
            // folder is built from it as root/FourDigitYear/WorkOMR/exam/class/subject.
            Common.RootPath = root;
            // The BLOCK lines group cell indices 0-8 into three items of three cells each, and the
            // TITLE lines name those items.
            File.WriteAllText(Path.Combine(root, "OMR_S1.ini"),
                "[S1]\r\nOMRCFG=S1.cfg\r\nBLOCK1=0,1,2\r\nBLOCK2=3,4,5\r\nBLOCK3=6,7,8\r\n" +
                "TITLE1=問1,F1\r\nTITLE2=問2,F2\r\nTITLE3=問3,F3\r\n", Sjis);
            var job = Path.Combine(root, Common.FourDigitYear, "WorkOMR", "期末", "1組", "国語");
            Directory.CreateDirectory(job);
            // Read.omr is written as UTF-8 with a BOM, unlike the ini, and its first field S1 ties
            // it to OMR_S1.ini.
            File.WriteAllText(Path.Combine(job, "Read.omr"),
                "S1,国語,期末,S1.cfg,担当,2024年1月1日,片面,S1_a.ans,,01", new UTF8Encoding(true));
            return job;
        }

        /// <summary>
        /// Writes a two-byte file that holds only the JPEG start marker, so the sheet exists as an
        /// image.
        /// </summary>
        private static void WriteRanks(string job, string name, params int[] ranks)
        {
            File.WriteAllBytes(Path.Combine(job, name + ".jpg"), new byte[] { 0xFF, 0xD8 });
            // With no ranks the sheet has no .txt, which is the unread case that the grid shows as
            // 未読取.
            if (ranks.Length == 0) return;
            // Index i maps to row i/3+1 and column i%3+2, so i=4 gives 2行3列 and nine ranks cover
            // 1行2列 through 3行4列.
            File.WriteAllLines(Path.Combine(job, name + ".txt"),
                ranks.Select((r, i) => $"{i / 3 + 1}行{i % 3 + 2}列:{r}"), Sjis);
        }

        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        [Fact]
        public void ProcessButton_WritesMakPerSheet_AndListsSheets()
        {
            var root = Path.Combine(Path.GetTempPath(), "ipt_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            var job = MakeJob(root);
            // These static values drive the expected marks: an item marks only if its max reaches
            // 閾値, and its cut is the max minus 差分閾値.
            Common.閾値 = 5;
            Common.差分閾値 = 3;
            // a: 問1 max12→閾値9、問2 max4<SHIKII→マークなし、問3 max15→閾値12
            WriteRanks(job, "a", 2, 12, 10, 1, 4, 0, 15, 13, 11);
            // For b, item 1 has max 6 and cut 3, so only the 6 marks (001). Item 2 has max 9 and
            // cut 6, so both 9s mark (110). Item 3 has max 0, which is under 閾値 (000).
            WriteRanks(job, "b", 0, 0, 6, 9, 9, 2, 0, 0, 0);
            WriteRanks(job, "c");

            var frm = new ImageProcess();
            try
            {
                // The form is shown and messages are pumped so the tree is filled before a node is
                // picked.
                frm.Show();
                frm.DisplayDataGridView(true);
                Application.DoEvents();
                var tree = Field<TreeView>(frm, "treeViewEx1");
                // Selects the 国語 node under 期末/1組, which is the job made above.
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "期末").Nodes[0].Nodes[0];
                Field<Button>(frm, "btnProcess").PerformClick();

                // For a, item 1 with cut 9 gives 0 1 1 and item 3 with cut 12 gives 1 1 0, because
                // 11 falls short. Each line keeps the rank file's cell label.
                var mak = File.ReadAllLines(Path.Combine(job, "a.mak"), Sjis);
                Assert.Equal(new[] {
                    "1行2列:0", "1行3列:1", "1行4列:1",
                    "2行2列:0", "2行3列:0", "2行4列:0",
                    "3行2列:1", "3行3列:1", "3行4列:0" }, mak);
                // Only the last character of each b.mak line, the 0/1 mark, is compared.
                Assert.Equal("001110000", string.Concat(File.ReadAllLines(Path.Combine(job, "b.mak"), Sjis).Select(l => l.Last())));
                // c has no rank text, so no .mak is made for it.
                Assert.False(File.Exists(Path.Combine(job, "c.mak")));

                var grid = Field<DataGridView>(frm, "dataGridView1");
                Assert.True(grid.Visible);
                var rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
                // Each row joins the image name, its state, and the three items' marks separated
                // by spaces.
                Assert.Equal(new[] { "a.jpg|済|011 000 110", "b.jpg|済|001 110 000", "c.jpg|未読取|" }, rows);
            }
            finally
            {
                frm.Close();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void RunJob_FailsWithoutReadOmrOrSheetDefinition_AndHidesGrid()
        {
            var root = Path.Combine(Path.GetTempPath(), "ipt_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            var job = MakeJob(root);
            WriteRanks(job, "a", 2, 12, 10, 1, 4, 0, 15, 13, 11);
            var frm = new ImageProcess();
            try
            {
                frm.Show();
                // DisplayDataGridView(false) hides the grid, as the assert right after it shows.
                frm.DisplayDataGridView(false);
                Assert.False(Field<DataGridView>(frm, "dataGridView1").Visible);

                // RunJob fails once the sheet definition is gone, and fails again when Read.omr is
                // also deleted.
                File.Delete(Path.Combine(root, "OMR_S1.ini"));
                Assert.False(frm.RunJob(job));
                File.Delete(Path.Combine(job, "Read.omr"));
                Assert.False(frm.RunJob(job));
                // Neither failed run writes a .mak, even though a has ranks.
                Assert.False(File.Exists(Path.Combine(job, "a.mak")));
            }
            finally
            {
                frm.Close();
                Directory.Delete(root, true);
            }
        }
    }
}
