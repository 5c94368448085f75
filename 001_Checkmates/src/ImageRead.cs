/*
 * Copies or finds scanned .jpg files in a job folder and reads their marks on a worker thread.
 * StartReading resolves Read.omr and the sheet's .ini, prepares the analysis config through
 * OneShot, picks an ImageAnalysis version from app settings and starts Analyze. Per-image results
 * arrive as EventDone values, which are marshalled to the UI thread into OneAnalizeDone, and the
 * final -1 lets the worker call ReadDone. mFiles is shared between the start and these callbacks
 * to turn file numbers into names. ReadDone hands a UiOneShot to EvOneReadDone subscribers before
 * running it.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Checkmates.Reader.File;
using GeneralClass;
using ImageAnalysis;

namespace Checkmates
{
    /// <summary>
    /// イメージ取り込み画面（業務フォルダの画像を取り込み、マークを読み取る）
    /// </summary>
    public partial class ImageRead : Form
    {
        /// <summary>
        /// 業務の読み取り終了時に、続きの処理（UiOneShot）を渡す
        /// </summary>
        public event EventHandler<GenericEventArgs<UiOneShot>> EvOneReadDone;

        /// <summary>
        /// 1枚の解析終了ごと（値：ファイル番号、異常時は＋ErroeFlagNumber）
        /// </summary>
        public event EventHandler<GenericEventArgs<long>> EvOneAnalizeDone;

        /// <summary>
        /// Main menu that is disabled during reading and passed to UiOneShot; the null-conditional
        /// calls let the form run without it.
        /// </summary>
        public MainMenu mthis;

        // 解析中のファイル一覧（EventDoneの番号から名前を引く）
        private string[] mFiles = new string[0];

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        /// <summary>
        /// Mono(Linux)では、画面(libgdiplus)が先に読み込んだlibjpegの関数がOpenCVの同名関数より優先され、
        /// jpgの読み書きで落ちる。画面の初期化後、OpenCVを使う前に、OpenCVを自分の関数優先(RTLD_NOW|RTLD_DEEPBIND)で読み込んでおく
        /// （MainMenuのコンストラクタから呼ぶ）
        /// </summary>
        internal static void PreloadOpenCv()
        {
            // Does nothing off Unix or when the library file is absent.
            if (Environment.OSVersion.Platform != PlatformID.Unix) return;
            var lib = Path.Combine(Path.GetDirectoryName(typeof(OpenCvSharp.Mat).Assembly.Location), "libOpenCvSharpExtern.so");
            if (File.Exists(lib)) dlopen(lib, 0x2 | 0x8);
        }

        public ImageRead()
        {
            InitializeComponent();
            Tag = "イメージ取り込み";
        }

        private void ImageRead_Load(object sender, EventArgs e)
        {
            // 試験\クラス\科目 の3階層を表示
            treeViewEx1.SetMonitorPath(Common.WorkOmrPath, 2);
        }

        /// <summary>
        /// 業務フォルダ（WorkOMRからの相対パス）の画像を読み取る
        /// </summary>
        public void CallJpgImport(string relativeJobPath)
        {
            // Reading goes ahead even when no tree node matches the path.
            var node = treeViewEx1.FindNode(relativeJobPath);
            if (node != null) treeViewEx1.SelectedNode = node;

            // Relative paths use '\'; swapping in the platform separator keeps them valid on
            // Linux.
            StartReading(Path.Combine(Common.WorkOmrPath, relativeJobPath.Replace('\\', Path.DirectorySeparatorChar)));
        }

        /// <summary>
        /// 「画像取込」：選んだjpgを業務フォルダにコピーして読み取る
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            var jobFolder = Common.SelectedJobFolder(treeViewEx1, "取り込む");
            if (jobFolder == null) return;

            if (openFileDialog1.ShowDialog(this) != DialogResult.OK) return;
            try
            {
                foreach (var file in openFileDialog1.FileNames)
                {
                    // Overwrites images of the same name; a copy error stops before any reading
                    // starts, though files already copied stay.
                    File.Copy(file, Path.Combine(jobFolder, Path.GetFileName(file)), true);
                }
            }
            catch (Exception ex)
            {
                Common.MessageBoxEx(ex, jobFolder);
                return;
            }
            StartReading(jobFolder);
        }

        /// <summary>
        /// 「読取開始」：業務フォルダにあるjpgを読み取る
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            var jobFolder = Common.SelectedJobFolder(treeViewEx1, "取り込む");
            if (jobFolder == null) return;
            StartReading(jobFolder);
        }

        /// <summary>
        /// Read.omrの帳票でマーク読み取りを別スレッドで開始する
        /// </summary>
        private void StartReading(string jobFolder)
        {
            var omrFile = Path.Combine(jobFolder, "Read.omr");
            if (!File.Exists(omrFile))
            {
                MessageBox.Show(jobFolder + "\nにRead.omrがありません。\n読み取りできません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var omr = OmrFile.GetOmr(omrFile);
            if (omr == null) return;

            var iniFile = Path.Combine(Common.RootPath, "OMR_" + omr.SheetName + ".ini");
            var ini = new OmrConfigIniFile().GetOmrConfigIni(iniFile);
            if (ini == null || ini.OmrCfg == null)
            {
                MessageBox.Show(iniFile + "\nの帳票定義が読み込めません。\n読み取りできません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // 識別行1-4、識別列1-4の順
            var formId = new ArrayList();
            formId.AddRange(ini.IdentifyRows);
            formId.AddRange(ini.IdentifyColumns);

            ImageAnalysis.ImageAnalysis analysis;
            try
            {
                // 帳票のcfgを解析用にコピー（OMRCFG=<name>.cfg）
                new OneShot(Path.Combine(Common.RootPath, ini.OmrCfg.Split('=')[1]), formId);
                // Any setting other than "4" or "5", a missing one included, selects
                // ImageAnalysis6.
                switch (ConfigurationManager.AppSettings["SpecifiesTheImageAnalysisVersion"])
                {
                    case "4": analysis = new ImageAnalysis4(); break;
                    case "5": analysis = new ImageAnalysis5(); break;
                    default: analysis = new ImageAnalysis6(); break;
                }
            }
            catch (Exception ex)
            {
                Common.MessageBoxEx(ex, iniFile);
                return;
            }

            // Searches subfolders too; OneAnalizeDone uses this array to name files by index.
            mFiles = Directory.GetFiles(jobFolder, "*.jpg", SearchOption.AllDirectories);
            listBox1.Items.Clear();
            progressBar1.Maximum = mFiles.Length;
            progressBar1.Value = 0;
            lblStatus.Text = omr.SheetName + "：" + mFiles.Length + "枚を読み取り中…";
            // Both buttons and the main menu stay disabled until ReadDone, so a second run cannot
            // start and replace mFiles mid-read.
            btnImport.Enabled = btnRead.Enabled = false;
            mthis?.Enable(false);

            var done = new ManualResetEvent(false);
            // EventDoneは別スレッドで来るので画面スレッドへ渡す（-1は終了）
            analysis.EventDone += (s, ev) =>
            {
                // Runs on the analysis thread; BeginInvoke queues the UI work without blocking it.
                if (ev.Value == -1) done.Set();
                else BeginInvoke(new Action(() => OneAnalizeDone(ev.Value)));
            };
            var thread = new Thread(() =>
            {
                analysis.Analyze(new[] { jobFolder });
                // 終了の-1を待つ（来ない場合に備えて待ちを限る）
                done.WaitOne(10000);
                BeginInvoke(new Action(() => ReadDone(jobFolder)));
            });
            // Background so an unfinished read does not keep the process alive at exit.
            thread.IsBackground = true;
            thread.Start();
        }

        private void OneAnalizeDone(int value)
        {
            // With flag value F, value 3 means file 3 was read and F+3 means file 3 failed; an
            // index beyond mFiles is shown as the number.
            var index = value % ImageAnalysis.ImageAnalysis.ErroeFlagNumber;
            var name = index < mFiles.Length ? Path.GetFileName(mFiles[index]) : index.ToString();
            if (value >= ImageAnalysis.ImageAnalysis.ErroeFlagNumber)
                listBox1.Items.Add("× " + name + "：読み取りできませんでした");
            else
                listBox1.Items.Add("○ " + name);
            // Capped so extra events never push Value past Maximum, which would throw.
            if (progressBar1.Value < progressBar1.Maximum) progressBar1.Value++;
            EvOneAnalizeDone.Run(this, GenericEventArgs.Create((long)value));
        }

        private void ReadDone(string jobFolder)
        {
            // Errors are counted from the list's "×" entries rather than tracked separately.
            var ng = listBox1.Items.Cast<string>().Count(s => s.StartsWith("×"));
            lblStatus.Text = "読み取り終了：" + mFiles.Length + "枚（エラー" + ng + "枚）";
            btnImport.Enabled = btnRead.Enabled = true;

            var one = new UiOneShot(mthis, jobFolder);
            // Subscribers receive the UiOneShot before Run is called, and the menu is enabled only
            // after Run returns.
            EvOneReadDone.Run(this, GenericEventArgs.Create(one));
            one.Run();
            mthis?.Enable(true);
        }
    }
}
