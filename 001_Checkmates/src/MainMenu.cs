/*
 * Runs the main MDI window. On load it prepares the root folder and its system.ini, copies the
 * settings into the shared Common class, and opens each work screen as a single MDI child. The
 * toolbar handlers and the public Get... methods share one pattern: find the child whose Tag
 * string matches, activate it, or else create it with this form as parent. The Get... versions run
 * that work through ComFunc.InvokeAction and return the form. The maintenance menu loads a
 * calibration sheet through an external Calibration.exe and moves the root by rewriting ROOTPATH
 * in the system.ini read at start. The MDI client area is painted with a background bitmap, or
 * with a generated placeholder when the image file is absent.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ImageAnalysis;
using Checkmates.Misc;
using Checkmates.Reader;
using Checkmates.Controls;
using GeneralClass;
using Checkmates.Model;

namespace Checkmates
{
    #region MDIの統合ウィンドウメニュー
    public partial class MainMenu : Form
    {
        /// <summary>
        /// Helper built around this form; the public Get... methods pass their search-and-show work
        /// to its InvokeAction.
        /// </summary>
        FormCommonFunctions ComFunc;
        public MainMenu()
        {
            ComFunc = new FormCommonFunctions(this);
            InitializeComponent();
            // Called once at construction, before any ImageRead form can be opened from the
            // toolbar.
            ImageRead.PreloadOpenCv();

            // Publishes this instance through Common.MainWindow, so code that only sees Common can
            // reach the main window; it is set last, after the controls exist.
            Common.MainWindow = this;
        }

        /// <summary>
        /// Title counter for ShowNewForm; each call uses the current value and then adds one.
        /// </summary>
        private int childFormNumber = 0;
        // 取込画面
        private ImageCaptureThreshold _imageCaptureThreshold = null;

        #region Form1_Load
        /// <summary>
        /// Background for the MDI client area, loaded once when the form is built. This initializer
        /// can use bmpPath, though that field is declared further down, because static fields are
        /// set before any instance exists. It can only call CreatingDummyBitmap because that method
        /// is static. If the logo file is absent, a 1150 by 750 placeholder is used instead.
        /// </summary>
        private Bitmap back = File.Exists(bmpPath) ? new Bitmap(bmpPath) : CreatingDummyBitmap(1150, 750);

        /// <summary>
        /// Opens a plain, empty child window each time it runs; there is no Tag check, so repeated
        /// calls add more windows.
        /// </summary>
        private void ShowNewForm(object sender, EventArgs e)
        {
            // Create a new instance of the child form.
            Form childForm = new Form();
            // Make it a child of this MDI form before showing it.
            childForm.MdiParent = this;
            // The post-increment gives the titles Window 0, Window 1, Window 2 and so on.
            childForm.Text = "Window " + childFormNumber++;
            childForm.Show();
        }

        private void OpenFile(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openFileDialog.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                string FileName = openFileDialog.FileName;
            }
        }

        private void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                string FileName = saveFileDialog.FileName;
            }
        }

        private void ExitToolsStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void CascadeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        private void TileVerticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void TileHorizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void ArrangeIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.ArrangeIcons);
        }

        private void CloseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (Form childForm in MdiChildren)
            {
                childForm.Close();
            }
        }

        /// <summary>
        /// Applies the colour picked in ColorDialog1 to this form's BackColor; a cancelled dialog
        /// leaves it as it is.
        /// </summary>
        private void Button12_Click(object sender, EventArgs e)
        {
            if (ColorDialog1.ShowDialog() == DialogResult.OK)
            {
                BackColor = ColorDialog1.Color;
            }
        }
        #endregion

        /// <summary>
        /// Opens the image capture screen, or brings forward the one already open. The search
        /// compares each child's Tag string with "イメージ取り込み", so only one such child is created from
        /// here. A child whose Tag is null throws inside the loop, and the catch only writes the
        /// stack trace to the error log.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Form childForm in MdiChildren)
                {
                    if (childForm.Tag.ToString() == "イメージ取り込み")
                    {
                        childForm.Activate();
                        return;
                    }
                }
                // Create a new instance of the child form.
                ImageRead imageForm = new ImageRead();
                // Make it a child of this MDI form before showing it.
                imageForm.MdiParent = this;
                // mthis gives the ImageRead form a reference back to this main window; it is set
                // before Show.
                imageForm.mthis = this;
                imageForm.Show();
            }
            catch (Exception ex)
            {
                Common.OutputErrLog("Err発生=" + ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Returns the image capture form, creating it if none is open. The search, creation and
        /// Show run inside act, which is handed to ComFunc.InvokeAction. Because frm is captured by
        /// the lambda, the caller gets whatever act assigned. If act fails before the assignment,
        /// or does not run before InvokeAction returns, null comes back.
        /// </summary>
        public ImageRead GetImageRead()
        {
            ImageRead frm = null;
            Action act = () =>
            {
                try
                {
                    foreach (Form childForm in MdiChildren)
                    {
                        if (childForm.Tag.ToString() == "イメージ取り込み")
                        {
                            childForm.Activate();
                            frm = (ImageRead)childForm;
                            break;
                        }
                    }

                    // A new ImageRead gets this window both as MDI parent and as mthis before the
                    // shared Show below.
                    if (frm == null)
                    {
                        frm = new ImageRead();
                        frm.MdiParent = this;
                        frm.mthis = this;
                    }
                    // Show is called for a form that was found as well, so a hidden one becomes
                    // visible again. DoEvents then lets pending window messages, such as painting,
                    // be handled before the caller goes on.
                    frm.Show();
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    Common.OutputErrLog("Err発生=" + ex.StackTrace.ToString());
                }
            };
            ComFunc.InvokeAction(() =>
            {
                act();
            });
            return frm;
        }

        /// <summary>
        /// Finds the child tagged "イメージ処理" or creates an ImageProcess, shows it and applies
        /// gridDisplay through DisplayDataGridView. It runs on the calling thread; GetImageProcess
        /// is the wrapper that goes through ComFunc.InvokeAction. On an exception the error is
        /// logged, and the method returns whatever processForm held at that point, which may be
        /// null or a form not yet shown.
        /// </summary>
        private ImageProcess GetImageProcessForm(bool gridDisplay = false)
        {
            ImageProcess processForm = null;
            try
            {
                foreach (Form childForm in MdiChildren)
                {
                    if (childForm.Tag.ToString() == "イメージ処理")
                    {
                        childForm.Activate();
                        processForm = (ImageProcess)childForm;
                        break;
                    }
                }
                
                if (processForm == null)
                {
                    // Create a new instance of the child form.
                    processForm = new ImageProcess();
                    // This screen receives the back reference as mMenu, where the capture and
                    // check screens use mthis.
                    processForm.mMenu = this;

                    // Make it a child of this MDI form before showing it.
                    processForm.MdiParent = this;
                }

                processForm.Show();
                // The grid setting is applied after Show here, while GetDataCheck and
                // GetGradingSummaryOutput apply it before Show.
                processForm.DisplayDataGridView(gridDisplay);
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Common.OutputErrLog("Err発生=" + ex.StackTrace.ToString());
            }
            return processForm;
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // The toolbar path always asks for the grid to be displayed, whereas the public
            // GetImageProcess defaults to false.
            GetImageProcessForm(true);
        }

        /// <summary>
        /// Thread-routed form of GetImageProcessForm: the result is captured in frm by the lambda
        /// and returned once ComFunc.InvokeAction comes back.
        /// </summary>
        public ImageProcess GetImageProcess(bool gridDisplay = false)
        {
            ImageProcess frm = null;
            Action act = () =>
            {
                frm = GetImageProcessForm(gridDisplay);
            };
            ComFunc.InvokeAction(() =>
            {
                act();
            });
            return frm;
        }

        /// <summary>
        /// Same single-instance pattern as the image capture button, for the DataCheck child tagged
        /// "データ精査"; this path opens the form without calling DisplayDataGridView.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Form childForm in MdiChildren)
                {
                    if (childForm.Tag.ToString() == "データ精査")
                    {
                        childForm.Activate();
                        return;
                    }
                }
                // Create a new instance of the child form.
                DataCheck dataCheckForm = new DataCheck();
                // Make it a child of this MDI form before showing it.
                dataCheckForm.MdiParent = this;
                dataCheckForm.mthis = this;
                dataCheckForm.Show();
            }
            catch (Exception ex)
            {
                Common.OutputErrLog("Err発生=" + ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Works like GetImageRead for the DataCheck screen, with one more step:
        /// DisplayDataGridView(gridDisplay) is applied to the found or new form before Show.
        /// </summary>
        public DataCheck GetDataCheck(bool gridDisplay = false)
        {
            DataCheck frm = null;
            Action act = () =>
            {
                try
                {
                    foreach (Form childForm in MdiChildren)
                    {
                        if (childForm.Tag.ToString() == "データ精査")
                        {
                            childForm.Activate();
                            frm = (DataCheck)childForm;
                            break;
                        }
                    }

                    if (frm == null)
                    {
                        frm = new DataCheck();
                        frm.MdiParent = this;
                        frm.mthis = this;
                    }
                    frm.DisplayDataGridView(gridDisplay);
                    frm.Show();
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    Common.OutputErrLog("Err発生=" + ex.StackTrace.ToString());
                }
            };
            ComFunc.InvokeAction(() =>
            {
                act();
            });
            return frm;
        }

        // 背景画像が取得出来ない際にダミー画像を作成
        private static Bitmap CreatingDummyBitmap(int xPix, int yPix)
        {
            // The caller owns the returned bitmap; here it becomes the back field, which nothing
            // in this class replaces later.
            var bmp = new Bitmap(xPix, yPix);
            using (var g = Graphics.FromImage(bmp))
            {
                // VisibleClipBounds of a Graphics made from a bitmap covers the whole image, so
                // the gray fills all of it before the red notice is drawn at (20, 20).
                g.FillRectangle(Brushes.LightGray, g.VisibleClipBounds);
                g.DrawString("Checkmates!　This is a dummy image, set a background image.!!!", new Font("Arial", 24), Brushes.Red, new PointF(20, 20));
            }
            return bmp;
        }

        /// <summary>
        /// Logo path in the program's own startup folder; the back initializer reads it to choose
        /// between the file and the placeholder.
        /// </summary>
        private static string bmpPath = Application.StartupPath + @"\Checkmates_logo1150×750.jpg";


        #region MainMenu_Load
        /// <summary>
        /// system.ini read at start. Its ROOTPATH names the root the next start uses, so a change
        /// of root is saved there, whichever root is in use.
        /// </summary>
        private string startIni;

        /// <summary>
        /// Reads system.ini from the folder Common.RootPath points to before this method runs. A
        /// ROOTPATH entry there changes the root; the other settings are then read from the
        /// system.ini of the new root, if it has one.
        /// </summary>
        private void MainMenu_Load(object sender, EventArgs e)
        {
            string line;
            // 初回起動時など、読めるsystem.iniが無ければ既定のものを作成する
            try
            {
                // The start folder is created first so that CreateDefaultSystemIni can write a
                // system.ini into it. Errors are ignored here, and a failed write is reported by
                // CreateDefaultSystemIni itself.
                Directory.CreateDirectory(Common.RootPath);
            }
            catch { }
            startIni = Path.Combine(Common.RootPath, "system.ini");
            // After this call the file is either one that passed the check in
            // CreateDefaultSystemIni or a freshly written default.
            CreateDefaultSystemIni(startIni);
            // ルートパスの取得
            string[] ini = FileReader.Read(startIni);
            // FileReader.Read can give null; then no setting is read, and every Common value keeps
            // what it held before Load.
            if (ini != null)
            {
                // Each setting takes the first line that starts with its key, and the value is
                // what remains once the key text is removed, so "ROOTPATH=D:\Marks" yields
                // "D:\Marks". A missing key, or a line with nothing after it, leaves the Common
                // value unchanged.
                line = ini.Where((string w) => w.StartsWith("ROOTPATH=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.RootPath = line.Replace("ROOTPATH=", "");
                // The other settings come from the system.ini of that root (where WriteIni saves
                // them), when it is another one and has one.
                var rootIni = Path.Combine(Common.RootPath, "system.ini");
                // The path comparison is a plain string compare. When the root's own system.ini
                // cannot be read, the ?? keeps the lines of the start file, so its settings are
                // used instead.
                if (rootIni != startIni)
                    ini = FileReader.Read(rootIni) ?? ini;

                line = ini.Where((string w) => w.StartsWith("個人結果表=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.個人結果表 = line.Replace("個人結果表=", "");

                line = ini.Where((string w) => w.StartsWith("識別指数表=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.識別指数表 = line.Replace("識別指数表=", "");

                line = ini.Where((string w) => w.StartsWith("設問別選択率表=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.設問別選択率表 = line.Replace("設問別選択率表=", "");

                line = ini.Where((string w) => w.StartsWith("総合成績表=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.総合成績表 = line.Replace("総合成績表=", "");

                line = ini.Where((string w) => w.StartsWith("得点分布表=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.得点分布表 = line.Replace("得点分布表=", "");

                line = ini.Where((string w) => w.StartsWith("精査結果=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.精査結果 = line.Replace("精査結果=", "");
                //帳票保存先フォルダ
                line = ini.Where((string w) => w.StartsWith("帳票保存先フォルダ=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.帳票保存先フォルダ = line.Replace("帳票保存先フォルダ=", "");

                // The test ignores case, so True, TRUE and true all give true; any other text,
                // including an empty value after the key, gives false.
                line = ini.Where((string w) => w.StartsWith("OCR変換=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.OCR変換 = string.Compare(line.Replace("OCR変換=", ""), "true", true) == 0 ? true : false;

                line = ini.Where((string w) => w.StartsWith("ダイアログ=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.ダイアログ = string.Compare(line.Replace("ダイアログ=", ""), "true", true) == 0 ? true : false;

                line = ini.Where((string w) => w.StartsWith("自動用紙判定=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.自動用紙判定 = string.Compare(line.Replace("自動用紙判定=", ""), "true", true) == 0 ? true : false;

                line = ini.Where((string w) => w.StartsWith("取込範囲=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.取込範囲 = string.Compare(line.Replace("取込範囲=", ""), "true", true) == 0 ? true : false;

                line = ini.Where((string w) => w.StartsWith("帳票読み込み枚数=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.帳票読み込み枚数 = line.Replace("帳票読み込み枚数=", "");

                // int.Parse has no guard here: a value that is not a whole number throws out of
                // this handler, and the settings after it are not read. The default file gives 3
                // for both SHIKII and DIFFSHIKII.
                line = ini.Where((string w) => w.StartsWith("SHIKII=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.閾値 = int.Parse(line.Replace("SHIKII=", ""));

                line = ini.Where((string w) => w.StartsWith("DIFFSHIKII=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.差分閾値 = int.Parse(line.Replace("DIFFSHIKII=", ""));

                // 帳票定義処理の枠サイズ・グリッド計算に使う解像度(dpi)
                line = ini.Where((string w) => w.StartsWith("X_RESOLUTION=")).FirstOrDefault();
                // Parsed as a short, so a value outside -32768 to 32767, or one with a decimal
                // point, throws in the same way; the default is 300.
                if (!string.IsNullOrEmpty(line))
                    Common.xDPI = short.Parse(line.Replace("X_RESOLUTION=", ""));

                // The toolbar button for 帳票定義処理 is made visible only when a line starts with
                // 帳票定義=CSC2018. The default file writes an empty 帳票定義= line, which does not match,
                // so the designer's setting stays.
                line = ini.Where((string w) => w.StartsWith("帳票定義=CSC2018")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                {
                    toolStripButton6.Visible = true;
                }

                // The four retry counts are parsed with int.Parse like the thresholds; the default
                // file sets each to 100.
                line = ini.Where((string w) => w.StartsWith("BMPファイル作成リトライ回数=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.CreateBmpMaxRetry = int.Parse(line.Replace("BMPファイル作成リトライ回数=", ""));

                line = ini.Where((string w) => w.StartsWith("OMRデータ取得リトライ回数=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.ReadOMRMaxRetry = int.Parse(line.Replace("OMRデータ取得リトライ回数=", ""));

                line = ini.Where((string w) => w.StartsWith("OCRデータ取得リトライ回数=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.ReadOCRMaxRetry = int.Parse(line.Replace("OCRデータ取得リトライ回数=", ""));

                line = ini.Where((string w) => w.StartsWith("OCR結果ファイル取得リトライ回数=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.ReadOCRResultMaxRetry = int.Parse(line.Replace("OCR結果ファイル取得リトライ回数=", ""));

                // ColorTranslator.FromHtml accepts forms such as the default #7cfc00, which
                // becomes red 124, green 252, blue 0.
                line = ini.Where((string w) => w.StartsWith("データ修正時の正答の色=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.CorrectColorCorrectingData = System.Drawing.ColorTranslator.FromHtml(line.Replace("データ修正時の正答の色=", ""));

                // 科目1 to 科目5 fill SubjectList slots 0 to 4, so SubjectList must already hold at
                // least five entries; an absent key keeps that slot's earlier value.
                line = ini.Where((string w) => w.StartsWith("科目1=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.SubjectList[0] = line.Replace("科目1=", "");

                line = ini.Where((string w) => w.StartsWith("科目2=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.SubjectList[1] = line.Replace("科目2=", "");

                line = ini.Where((string w) => w.StartsWith("科目3=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.SubjectList[2] = line.Replace("科目3=", "");

                line = ini.Where((string w) => w.StartsWith("科目4=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.SubjectList[3] = line.Replace("科目4=", "");

                line = ini.Where((string w) => w.StartsWith("科目5=")).FirstOrDefault();
                if (!string.IsNullOrEmpty(line))
                    Common.SubjectList[4] = line.Replace("科目5=", "");
            }
            // Shows the root in effect after any ROOTPATH change above.
            labelRoot.Text = Common.RootPath;
            // The root folder is created only when the path is set. A failure to create it is
            // shown, and the screens opened later are the first to meet a missing folder.
            if (Common.RootPath != "")
            {
                try
                {
                    Directory.CreateDirectory(Common.RootPath);
                }
                catch (Exception ex)
                {
                    // MessageBoxEx receives the path along with the exception, and Load continues
                    // with the remaining steps.
                    Common.MessageBoxEx(ex, Common.RootPath);
                }
            }
            // 日本語での採点の場合、OMR.iniが無いため作成する
            string omrIni = Common.RootPath + @"\OMR.ini";
            // Creates OMR.ini as an empty file only if it does not exist and the root folder does.
            // An existing file is never touched.
            if (!File.Exists(omrIni) && Directory.Exists(Common.RootPath))
            {
                StreamWriter oiw = new StreamWriter(omrIni, false, Encoding.Default);
                oiw.Close();
            }
            // メニューにルートパスを表示
            ルートフォルダ変更CToolStripMenuItem.Text = "ルートフォルダ変更(&R) 【" + Common.RootPath + "】";

            try
            {
                // CreateDirectory also makes any missing parent folders, so
                // root\<FourDigitYear>\WorkOCR\OCR appears in one call; here and in the two blocks
                // below, a failure is ignored.
                Directory.CreateDirectory(Path.Combine(Common.RootPath, Common.FourDigitYear + @"\WorkOCR\OCR"));
            }
            catch { }

            try
            {
                Directory.CreateDirectory(Common.RootPath + @"\" + Common.FourDigitYear + @"\WorkExcel");
            }
            catch { }

            try
            {
                // The navigators list and watch the job folders from the first start on.
                Directory.CreateDirectory(Common.WorkOmrPath);
            }
            catch { }

            try
            {
                // File.Delete does not throw when kekka.txt is absent; the empty catch also
                // ignores a file that is locked or read-only.
                File.Delete(Application.StartupPath + @"\kekka.txt");
            }
            catch { }

            // Marks each start in the error log once the folder set-up is done.
            Common.OutputErrLog("System Start");

            // Already set by the designer; being an MDI container is what gives the form the
            // MdiClient that is looked up below.
            IsMdiContainer = true;

            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            tsslVersion.Text = "Ver " + fvi.FileVersion;
            toolStripStatusLabel3.Text = "Copyright" + fvi.LegalCopyright + " " + fvi.CompanyName + ". All Rights Reserved.";

            // GetMdiClient returns null on a form that is not an MDI container, which the line
            // above rules out; the two handlers keep the background bitmap painted and scaled.
            MdiClient mdc = GetMdiClient(this);
            mdc.Paint += MdiClient_Paint;
            mdc.Resize += MdiClient_Resize;
        }
        #endregion

        // MDI背景画像を描画
        private void MdiClient_Paint(Object sender, PaintEventArgs e)
        {
            // The bitmap is stretched over the whole client rectangle, so a 1150 by 750 image in a
            // 1000 by 600 client area is scaled down in both directions without keeping its aspect
            // ratio.
            var mdi = (MdiClient)sender;
            e.Graphics.DrawImage(back, mdi.ClientRectangle);
        }
        /// <summary>
        /// Because the stretched image depends on the full size, every pixel changes on a resize,
        /// not just the newly exposed strip.
        /// </summary>
        private void MdiClient_Resize(Object sender, EventArgs e)
        {
            //①リサイズ後に強制再描画させる。
            ((MdiClient)sender).Invalidate();
        }

        /// <summary>
        /// MDIクライアントを取得します。
        /// </summary>       
        public static MdiClient GetMdiClient(Form f)
        {
            // Only the form's direct controls are searched, and the first MdiClient found is
            // returned.
            foreach (Control ctl in f.Controls)
            {
                if (ctl is MdiClient)
                {
                    return (MdiClient)ctl;
                }
            }
            return null;
        }


        private void MainMenu_MdiChildActivate(object sender, EventArgs e)
        {
            foreach (Form childForm in MdiChildren)
            {
            }
            Form activeChild = this.ActiveMdiChild;
        }

        /// <summary>
        /// Opens the 帳票定義処理 child, matched by the Tag "帳票定義処理", or brings the open one forward;
        /// this handler sets no mthis on it.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Form childForm in MdiChildren)
                {
                    if (childForm.Tag.ToString() == "帳票定義処理")
                    {
                        childForm.Activate();
                        return;
                    }
                }
                // Create a new instance of the child form.
                帳票定義処理 defForm = new 帳票定義処理();
                // Make it a child of this MDI form before showing it.
                defForm.MdiParent = this;
                defForm.Show();
            }
            catch (Exception ex)
            {
                Common.OutputErrLog("Err発生=" + ex.StackTrace.ToString());
            }

        }

        /// <summary>
        /// Single-instance opener for GradingSummaryOutput, matched by the Tag
        /// "GradingSummaryOutput"; DisplayDataGridView is called only on the
        /// GetGradingSummaryOutput path.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Form childForm in MdiChildren)
                {
                    if (childForm.Tag.ToString() == "GradingSummaryOutput")
                    {
                        childForm.Activate();
                        return;
                    }
                }
                // Create a new instance of the child form.
                GradingSummaryOutput 採点出力Form = new GradingSummaryOutput();
                // Make it a child of this MDI form before showing it.
                採点出力Form.MdiParent = this;
                採点出力Form.Show();
            }
            catch (Exception ex)
            {
                Common.OutputErrLog("Err発生=" + ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same shape as GetDataCheck: the grid setting is applied before Show, and the form found
        /// or created inside act is returned through the captured frm.
        /// </summary>
        public GradingSummaryOutput GetGradingSummaryOutput(bool gridDisplay = false)
        {
            GradingSummaryOutput frm = null;
            Action act = () =>
            {
                try
                {
                    foreach (Form childForm in MdiChildren)
                    {
                        if (childForm.Tag.ToString() == "GradingSummaryOutput")
                        {
                            childForm.Activate();
                            frm = (GradingSummaryOutput)childForm;
                            break;
                        }
                    }

                    if (frm == null)
                    {
                        frm = new GradingSummaryOutput();
                        frm.MdiParent = this;
                    }
                    frm.DisplayDataGridView(gridDisplay);
                    frm.Show();
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    Common.OutputErrLog("Err発生=" + ex.StackTrace.ToString());
                }
            };
            ComFunc.InvokeAction(() =>
            {
                act();
            });
            return frm;
        }

        /// <summary>
        /// Opens the 正答配点登録 child, found by its Tag "正答配点登録", or brings the open one forward.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Form childForm in MdiChildren)
                {
                    if (childForm.Tag.ToString() == "正答配点登録")
                    {
                        childForm.Activate();
                        return;
                    }
                }
                // Create a new instance of the child form.
                正答配点登録 regForm = new 正答配点登録();
                // Make it a child of this MDI form before showing it.
                regForm.MdiParent = this;
                regForm.Show();
            }
            catch (Exception ex)
            {
                Common.OutputErrLog("Err発生=" + ex.StackTrace.ToString());
            }
        }


        /// <summary>
        /// キャリブレーションシートを読込むボタン
        /// </summary>
        private void キャリブレーションシート読み込みCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The orientation notice is shown before the file dialog on every run, and again as a
            // warning if the chosen image fails the check below.
            MessageBox.Show("タイミングマークを左サイドに配置する正立画像を\nキャリブレーションシートとしてロードしてください。\n横向き又は倒立画像でキャリブレーションを行うと\n正常な画像処理が実行されません。"
                , "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // ofd and openFileDialog1 are the same dialog object, so the designer's dialog keeps
            // the title and file name set here for later runs.
            OpenFileDialog ofd = openFileDialog1;

            openFileDialog1.Title = "キャリブレーションファイルを選択して下さい。";
            ofd.FileName = "*.jpg";

            bool loadOK = true;
            //ダイアログを表示する
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string ifl = openFileDialog1.FileName;
                // The image is opened only to compare its sides. The using block disposes it,
                // which releases the file before DeskewCalibration and Calibration.exe use it.
                using (Image cimg = Image.FromFile(ifl))
                {
                    // Only the proportions are tested. A sheet wider than it is tall is refused,
                    // while a portrait image passes whether upright or upside down, and a square
                    // one passes as well.
                    if (cimg.Width > cimg.Height)
                    {
                        MessageBox.Show("タイミングマークを左サイドに配置する正立画像を\nキャリブレーションシートとしてロードしてください。\n横向き又は倒立画像でキャリブレーションを行うと\n正常な画像処理が実行されません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        loadOK = false;
                    }
                }
                if (! loadOK) return;

                TraceTextWriter.TraceWithTimeStamp("<<< Calibration Sheet! Loading, please wait until the end! " +
                    "\r\n\t\t\t\t\tファイル名 [ " + ifl + " ]");
                //キャリブレーションファイル読込を行いその結果から補正倍率、OMR基準値を作る
                if (CalibrationDeskew.DeskewCalibration(ifl))
                {
                    // Calibration.exe is taken from the startup folder and started minimized, with
                    // the sheet path as its only argument.
                    Process p = new Process();
                    p.StartInfo.FileName = System.IO.Path.Combine(Application.StartupPath, "Calibration.exe");
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                    // With SynchronizingObject set to this form, the Exited handler
                    // CalibrationExit runs on the form's thread.
                    p.SynchronizingObject = this;
                    // Quoted, so a path with spaces reaches Calibration.exe as one argument.
                    p.StartInfo.Arguments = "\"" + ifl + "\"";
                    p.Exited += new EventHandler(CalibrationExit);
                    // EnableRaisingEvents must be true before Start for Exited to be raised at
                    // all.
                    p.EnableRaisingEvents = true;
                    p.Start();
                    // WaitForExit blocks this handler, and so the window, until Calibration.exe
                    // ends; Sleep then holds it one second more.
                    p.WaitForExit();
                    Thread.Sleep(1000);
                }
                else
                {
                    // DeskewCalibration returned false, so Calibration.exe is not started.
                    MessageBox.Show("キャリブレーションシートが読込めません。\r\n\r\nファイル：[ " + ifl + " ]\r\n\r\nシートを確認してください。"
                        , "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Calibrationプログラムが終了したら値を表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalibrationExit(object sender, EventArgs e)
        {
            //Calibrationからロード
            string file_name3 = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\calibration.inf";
            // calibration.inf is taken from the folder of the running assembly. StartX and EndX of
            // a SkewMarks built for DocSize.canaeru with Spacings.Normal are the two coordinates
            // passed to InitializeBrightnessRankWithAverageValue.
            SkewMarks sm = new SkewMarks(DocSize.canaeru, Spacings.Normal);
            CellsRankHolder.InitializeBrightnessRankWithAverageValue(file_name3, sm.StartX, sm.EndX, false);

            MessageBox.Show("指定キャリブレーションをロードしました。アプリケーションを再起動します。"
                , "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            TraceTextWriter.TraceWithTimeStamp("<<< Calibration Sheet! Loading, the end!\r\n");

            // The restart comes last, after the user has acknowledged the message box and the end
            // of loading has been traced.
            Program.RestartApplication();
        }

        #region ***** ウィンドウのリセット処理 *****
        private void MainMenu_Resize(object sender, EventArgs e)
        {
            double cw = (double)this.Width;
            double ch = (double)this.Height;

            double soukan1 = (cw - 1152d) / 2d;
            double soukan2 = (ch - 407d) / 2d;

        }

        private void MainMenu_MaximizedBoundsChanged(object sender, EventArgs e)
        {

        }

        private void MainMenu_SizeChanged(object sender, EventArgs e)
        {
            switch (WindowState)
            {
                case FormWindowState.Normal:

                    break;
                case FormWindowState.Minimized:

                    break;
                case FormWindowState.Maximized:

                    break;
            }
        }
        #endregion

        private void MainMenu_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        #region Checkmates1 v1.0.6.0以下のsystem.iniがロード出来ないのでv1.0.7.0の時に作成したものを作成する
        /// <summary>
        /// checkmatesバージョン v1.0.6.0以下のsystem.iniがロード出来ないのでv1.0.7.0の時に作成したものを作成する
        /// </summary>
        private void CreateDefaultSystemIni(string fileName)
        {
            // An existing file is kept only if it is longer than 20 bytes and
            // Common.SystemGet("FOUR_DIGIT_YEAR") parses as a whole number. Otherwise it is
            // deleted and a default is written. The year check goes through Common.SystemGet
            // rather than opening fileName here.
            if (File.Exists(fileName))
            {
                if (new FileInfo(fileName).Length > 20)
                {
                    int dummyInt;
                    if (!int.TryParse(Common.SystemGet("FOUR_DIGIT_YEAR"), out dummyInt))
                    {
                        // ロード出来なければ再作成(間違って他サーバのファイルを参照していた時)
                        File.Delete(fileName);
                    }
                }
                else
                {
                    File.Delete(fileName); // システムファイルとして認知できない場合一度削除して作成しなおす。
                }
            }
            // 読み込めるsystem.iniはそのまま使う
            if (File.Exists(fileName)) return;

            // The default points ROOTPATH at the current Common.RootPath and sets FOUR_DIGIT_YEAR
            // from today's clock, while the report folder path uses Common.FourDigitYear, so the
            // two years can differ. MainMenu_Load reads only some of these keys: XSIZE, YSIZE, the
            // 担当 entries and the [Excel] and [科目] sections are not among them.
            string default_ini = @"[ルートフォルダ]
ROOTPATH=" + Common.RootPath + @"
FOUR_DIGIT_YEAR=" + DateTime.Now.Year.ToString() + @"

[採点出力で出力する各データの保存先フォルダ]
帳票保存先フォルダ=" + Common.RootPath + @"\" + Common.FourDigitYear + @"\WorkExcel

[1と認識する閾値]
SHIKII=3

[1と認識するデータが2つ以上ある場合、この差以上あれば単一とし、この差以下であればマルチマークとする。]
DIFFSHIKII=3

[スキャナ読み取り設定（DPI)]
X_RESOLUTION=300
XSIZE=305
YSIZE=216

[採点出力で使用するExcelファイル名]
個人結果表=個人結果表.xlsx
識別指数表=識別指数表.xlsx
設問別選択率表=設問別選択率表.xlsx
総合成績表=総合成績表.xlsx
得点分布表=得点分布表.xlsx
精査結果=精査結果.xlsx

[イメージ読み込み時にスキャナから一度に読み取る枚数(-1で枚数指定なし）]
帳票読み込み枚数=-1

[イメージ読み込み時で科目に表示される]
科目1=国語
科目2=数学
科目3=英語
科目4=理科
科目5=社会

[ イメージ読み込み時で担当に表示される]
担当1=担当A
担当2=担当B
担当3=担当C
担当4=担当D

ダイアログ=FALSE
自動用紙判定=True
取込範囲=False

OCR変換=True

[「画像切り出しエラー」が出た場合のリトライ回数]
BMPファイル作成リトライ回数=100

[OMR変換が終了するまでのリトライ回数]
OMRデータ取得リトライ回数=100

[OCR個数分の変換結果ができるまでのリトライ回数]
OCRデータ取得リトライ回数=100

[「OCR結果ファイルの取得に失敗しました」が出た場合のリトライ回数]
OCR結果ファイル取得リトライ回数=100
データ修正時の正答の色=#7cfc00

帳票定義=

[Excel]
CM-101=CM-101.xlsx

[科目]
科目数 = 46
1 = 1,数学1,数学,CM-101
2 = 2,数学2,数学,CM-101
3 = 3,数学3,数学,CM-101
4 = 4,数学4,数学,CM-101
5 = 5,数学5,数学,CM-101
6 = 6,数学6,数学,CM-101
7 = 7,数学7,数学,CM-101
8 = 8,数学8,数学,CM-101
9 = 9,数学9,数学,CM-101
10 = 10,数学10,数学,CM-101
11 = 11,他1,他,CM-101
12 = 12,他2,他,CM-101
13 = 13,他3,他,CM-101
14 = 14,他4,他,CM-101
15 = 101,英語1,英語,CM-102
16 = 102,英語2,英語,CM-102
17 = 103,英語3,英語,CM-102
18 = 104,英語4,英語,CM-102
19 = 105,英語5,英語,CM-102
20 = 106,英語6,英語,CM-102
21 = 107,国語1,国語,CM-102
22 = 108,国語2,国語,CM-102
23 = 109,国語3,国語,CM-102
24 = 110,国語4,国語,CM-102
25 = 111,国語5,国語,CM-102
26 = 112,国語6,国語,CM-102
27 = 113,理科1,理科,CM-102
28 = 114,理科2,理科,CM-102
29 = 115,理科3,理科,CM-102
30 = 116,理科4,理科,CM-102
31 = 117,理科5,理科,CM-102
32 = 118,理科6,理科,CM- 102
33 = 119,理科7,理科,CM-102
34 = 120,理科8,理科,CM-102
35 = 121,社会1,社会,CM-102
36 = 122,社会2,社会,CM-102
37 = 123,社会3,社会,CM-102
38 = 124,社会4,社会,CM-102
39 = 125,社会5,社会,CM-102
40 = 126,社会6,社会,CM-102
41 = 127,社会7,社会,CM-102
42 = 128,社会8,社会,CM-102
43 = 129,他5,他,CM-102
44 = 130,他6,他,CM-102
45 = 131,他7,他,CM-102
46 = 132,他8,他,CM-102

";

            // The text is written as Shift_JIS, and the writer overwrites any file at the path. If
            // writing fails, the error is shown and no usable file is left, so Load may find
            // nothing to read and skip all settings.
            System.Text.Encoding enc = Encoding.GetEncoding("Shift_JIS");
            try
            {
                using (var sw = new StreamWriter(fileName, false, enc))
                {
                    sw.Write(default_ini);
                }
            }
            catch (Exception e)
            {
                Common.MessageBoxEx(e);
            }
        }
        #endregion

        #region メンテナンスメニュー

        /// <summary>
        /// Points the program at a folder that already exists, without copying anything. The form
        /// is disabled while this runs and re-enabled in finally on every path, including cancel.
        /// Only ROOTPATH is saved, in startIni, and only Common.RootPath, the label and the menu
        /// caption change now. Other settings read at start keep their values until the new root's
        /// system.ini is read at the next start.
        /// </summary>
        private void 既存のルートフォルダに変更ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                var fo = new FolderSelectDialog();
                fo.Path = Common.RootPath;
                if (fo.ShowDialog() != DialogResult.OK) return;

                // All open work screens are closed before the root changes.
                foreach (Form childForm in MdiChildren)
                    childForm.Close();

                Common.WriteIni("ROOTPATH", fo.Path, startIni);
                Common.RootPath = labelRoot.Text = fo.Path;
                ルートフォルダ変更CToolStripMenuItem.Text = "ルートフォルダ変更(&R) 【" + Common.RootPath + "】";
                MessageBox.Show("ルートフォルダを変更しました。"
                    , "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex) { Common.MessageBoxEx(ex); }
            finally { this.Enabled = true; }
        }

        /// <summary>
        /// Builds a fresh root from the file list in RootFolder.inf of the current root. Each line
        /// is a path relative to the root, copied to the same relative path under the chosen folder
        /// with overwrite on; for example, a line system.ini copies &lt;old root&gt;\system.ini to
        /// &lt;new root&gt;\system.ini. If a listed file sits in a subfolder the target lacks,
        /// File.Copy throws; MessageBoxEx shows the error and the root stays unchanged.
        /// </summary>
        private void 初期状態のルートフォルダ作成ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                var fo = new FolderSelectDialog();
                fo.Path = Common.RootPath;
                if (fo.ShowDialog() != DialogResult.OK) return;

                if (MessageBox.Show("ルートフォルダを変更します、初期状態のフォルダを作成します。" +
                    "\n作業で作成されたデータはコピー先には引き継がれません。"
                    , "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
                {
                    return;
                }

                foreach (Form childForm in MdiChildren)
                    childForm.Close();

                var rets = FileReader.Read(Path.Combine(Common.RootPath, "RootFolder.inf"));
                // Without a readable RootFolder.inf the handler stops silently: the children are
                // already closed, but the root is not changed.
                if (rets == null) return;

                if (!Directory.Exists(fo.Path)) Directory.CreateDirectory(fo.Path);

                foreach (string ret in rets)
                {
                    File.Copy(Path.Combine(Common.RootPath, ret), Path.Combine(fo.Path, ret), true);
                }

                // The three work folders for Common.FourDigitYear are created empty under the new
                // root.
                Directory.CreateDirectory(Path.Combine(fo.Path, Common.FourDigitYear + @"\WorkExcel"));
                Directory.CreateDirectory(Path.Combine(fo.Path, Common.FourDigitYear + @"\WorkOCR"));
                Directory.CreateDirectory(Path.Combine(fo.Path, Common.FourDigitYear + @"\WorkOMR"));

                // ROOTPATH is written only after every copy and folder creation has succeeded, so
                // a failure above never changes the saved root.
                Common.WriteIni("ROOTPATH", fo.Path, startIni);
                Common.RootPath = labelRoot.Text = fo.Path;
                ルートフォルダ変更CToolStripMenuItem.Text = "ルートフォルダ変更(&R) 【" + Common.RootPath + "】";
                MessageBox.Show("初期状態のルートフォルダが作成されました。"
                    , "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex) { Common.MessageBoxEx(ex); }
            finally { this.Enabled = true; }
        }

        /// <summary>
        /// Copies the whole current root to the chosen folder with FileControl.DirectoryCopy and
        /// switches to it only when that returns true. On false the handler ends with the children
        /// closed and the root unchanged.
        /// </summary>
        private void 全てをコピーしてルートフォルダ作成ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                var fo = new FolderSelectDialog();
                fo.Path = Common.RootPath;
                if (fo.ShowDialog() != DialogResult.OK) return;

                if (MessageBox.Show("ルートフォルダを変更します、現在のデータを変更したフォルダへ全部コピーします。"
                    , "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
                {
                    return;
                }

                foreach (Form childForm in MdiChildren)
                    childForm.Close();

                if (!FileControl.DirectoryCopy(Common.RootPath, fo.Path)) return;

                Common.WriteIni("ROOTPATH", fo.Path, startIni);
                Common.RootPath = labelRoot.Text = fo.Path;
                ルートフォルダ変更CToolStripMenuItem.Text = "ルートフォルダ変更(&R) 【" + Common.RootPath + "】";
                MessageBox.Show("ルートフォルダの変更が終了しました、全てのデータをコピーしました。"
                    , "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex) { Common.MessageBoxEx(ex); }
            finally { this.Enabled = true; }
        }
        #endregion

        #region メイン制御メニュー
        /// <summary>
        /// メインメニューの制御
        /// </summary>
        /// <param name="flag"></param>
        public void Enable(bool flag)
        {
            // Switches the maintenance menu and all six toolbar buttons together; the settings
            // menu with the threshold screen is not touched.
            メンテナンスMToolStripMenuItem.Enabled = flag;
            toolStripButton1.Enabled = flag; // 取込み
            toolStripButton2.Enabled = flag; // 処理
            toolStripButton3.Enabled = flag; // 出力
            toolStripButton4.Enabled = flag; // 精査
            toolStripButton5.Enabled = flag; // 正答配点
            toolStripButton6.Enabled = flag; // 帳票定義
        }
        #endregion

        #region 設定メニュー

        #region 画像取り込み閾値
        /// <summary>
        /// 画像取り込み閾値ウィンドウオープン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 画像取り込み閾値ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 画面が複数開かないようにする
            if (_imageCaptureThreshold != null)
                return;

            // The field doubles as an open flag: while it is not null, a second click does
            // nothing, and ImageCaptureThreshold_FormClosed sets it back to null.
            _imageCaptureThreshold = new ImageCaptureThreshold();
            // As an owned window it stays in front of this form and is minimized and closed with
            // it; Show keeps it modeless.
            _imageCaptureThreshold.Owner = this;
            _imageCaptureThreshold.FormClosed += this.ImageCaptureThreshold_FormClosed;
            _imageCaptureThreshold.Show();
        }

        /// <summary>
        /// 画像取り込み閾値ウィンドウクローズ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageCaptureThreshold_FormClosed(object sender, FormClosedEventArgs e)
        {
            _imageCaptureThreshold = null;
        }
        #endregion

        #endregion

        #region メインウィンドウの閉じる制御
        /// <summary>
        /// メイン画面の閉じる制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainMenu_Closing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is asked only while an MDI child is active. With no child open the
            // program closes without asking, and choosing Cancel keeps it running.
            if (ActiveMdiChild != null && MessageBox.Show("プログラムを終了しますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }
        #endregion

    }
    #endregion
}
