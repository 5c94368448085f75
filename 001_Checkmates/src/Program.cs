/*
 * Starts the application as a single instance. A named mutex guards the start, missing appSettings
 * keys are filled with defaults and saved, and trace logging and brightness-rank calibration are
 * set up from those settings. The message loop runs only when the calibration values parse. The
 * nested context class shows three forms, tracks which are open with a bit set and a counter,
 * closes the rest when one of them closes, and ends the loop once the last one has closed. A
 * restart request sets a static flag and exits the loop, and Main then launches a fresh process
 * after the mutex is released.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using System.IO;
using System.Reflection;
using Checkmates.Navigator;
using GeneralClass;
using ImageAnalysis;

namespace Checkmates
{
    static class Program
    {
        /// <summary>
        /// Set only by RestartApplication and read at the end of Main. By then the mutex has been
        /// released and disposed, so the new process can take it.
        /// </summary>
        private static bool restarting = false;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            //多重起動防止
            //起動時、予めラベルとして一意のIDを引っ提げて起動しておく。
            //単純にMutexを生成すればいいみたい
            string mutexName = "GARVANEX_Checkmates_1_5";
            //New-ObjectオブジェクトをUsingの()の方に記述すると最後に`.Dispose`してくれる
            using (var mutex = new Mutex(false, mutexName))
            {
                // Records whether this process owns the mutex, so the finally block releases it
                // only when owned, since releasing a mutex the thread does not own throws.
                var hasHandle = false;
                try
                {
                    // WaitOne with a zero timeout returns at once: true when no other running
                    // instance holds the named mutex, false otherwise.
                    try
                    {
                        // 単一起動判定
                        hasHandle = mutex.WaitOne(0, false);
                    }
                    catch (AbandonedMutexException)
                    {
                        // 別のアプリケーションがミューテックスを破棄しないで終了した場合
                        // The mutex is owned now, so the start goes on.
                        hasHandle = true;
                    }

                    // 単一起動判定の結果
                    if (!hasHandle)
                    {
                        // アプリケーション二重起動を防止することをユーザへ通知
                        // MessageBoxを表示する
                        DialogResult result = MessageBox.Show("多重起動はできません。",
                            "Checkmates",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // Opens the configuration file that sits beside the executable, so the
                        // defaults below can be written back to it.
                        System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                        // Each key is added only when absent, so values already edited in the file
                        // are kept; for example, an existing MarkRatio(%) of 8 stays 8, while a
                        // missing one becomes 5.
                        if (config.AppSettings.Settings["SpecifiesTheImageAnalysisVersion"] == null)
                        {
                            config.AppSettings.Settings.Add("SpecifiesTheImageAnalysisVersion", "6");
                        }
                        if (config.AppSettings.Settings["CreatingTraceLogs"] == null)
                        {
                            config.AppSettings.Settings.Add("CreatingTraceLogs", "true");
                        }
                        if (config.AppSettings.Settings["ShowImageAnalysisTimeRequired"] == null)
                        {
                            config.AppSettings.Settings.Add("ShowImageAnalysisTimeRequired", "false");
                        }
                        if (config.AppSettings.Settings["AssignIdFromFileName"] == null)
                        {
                            config.AppSettings.Settings.Add("AssignIdFromFileName", "false");                            
                        }
                        if (config.AppSettings.Settings["MarkRatio(%)"] == null)
                        {
                            config.AppSettings.Settings.Add("MarkRatio(%)", "5");
                        }
                        if (config.AppSettings.Settings["MarkRank(0-15)"] == null)
                        {
                            config.AppSettings.Settings.Add("MarkRank(0-15)", "1");
                        }
                        if (config.AppSettings.Settings["MarkRankHigher(0-15)"] == null)
                        {
                            config.AppSettings.Settings.Add("MarkRankHigher(0-15)", "4");
                        }
                        if (config.AppSettings.Settings["ScanResolution"] == null)
                        {
                            config.AppSettings.Settings.Add("ScanResolution", "300");
                        }
                        if (config.AppSettings.Settings["SkewMargin(inchi)"] == null)
                        {
                            config.AppSettings.Settings.Add("SkewMargin(inchi)", "0.5");
                        }

                        if (config.AppSettings.Settings["ExcuteOneShot"] == null)
                        {
                            config.AppSettings.Settings.Add("ExcuteOneShot", "true");
                        }
                        if (config.AppSettings.Settings["AllowableWidthTM(Minimum:0.5)"] == null)
                        {
                            config.AppSettings.Settings.Add("AllowableWidthTM(Minimum:0.5)", "0.5");
                        }

                        // Full mode writes every setting. RefreshSection then drops the cached
                        // section, so the ConfigurationManager.AppSettings reads below see the
                        // keys just added.
                        config.Save(ConfigurationSaveMode.Full);
                        ConfigurationManager.RefreshSection(config.AppSettings.SectionInformation.Name);
                        
                        // Tracing stays off when the value is false or is not a boolean at all.
                        // The writer's constructor is called only for its effect, and its
                        // reference is not kept.
                        if (bool.TryParse(ConfigurationManager.AppSettings["CreatingTraceLogs"] ?? "false", out bool CreatingTraceLogs))
                        {
                            if (CreatingTraceLogs)
                            {
                                new TraceTextWriter(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location));
                            }
                        }
                        // Each of the three trace helpers reads a key again and logs it parsed as
                        // a double, int or bool, or logs a check line when the text does not
                        // parse. A missing key is logged as 0 or False through the fallback.
                        Action<string> PutTraceByDouble = (flagName) =>
                        {
                            if (double.TryParse(ConfigurationManager.AppSettings[flagName] ?? "0", out double dl))
                            {
                                TraceTextWriter.TraceWithTimeStamp($"    CONFIG : {flagName} = {dl}");
                            }
                            else
                            {
                                TraceTextWriter.TraceWithTimeStamp($" Check!!! Invalid string is specified CONFIG : {flagName}");
                            }
                        };
                        Action<string> PutTraceByInt = (flagName) =>
                        {
                            if (int.TryParse(ConfigurationManager.AppSettings[flagName] ?? "0", out int @is))
                            {
                                TraceTextWriter.TraceWithTimeStamp($"    CONFIG : {flagName} = {@is}");
                            }
                            else
                            {
                                TraceTextWriter.TraceWithTimeStamp($" Check!!! Invalid string is specified CONFIG : {flagName}");
                            }
                        };
                        Action<string> PutTraceByBool = (flagName) =>
                        {
                            if (bool.TryParse(ConfigurationManager.AppSettings[flagName] ?? "false", out bool bl))
                            {
                                TraceTextWriter.TraceWithTimeStamp($"    CONFIG : {flagName} = {bl}");
                            }
                            else
                            {
                                TraceTextWriter.TraceWithTimeStamp($" Check!!! Invalid string is specified CONFIG : {flagName}");
                            }
                        };
                        
                        string calibrationFile;
                        // Stays true unless all five settings below parse. While it is true, the
                        // trace dump and the message loop are skipped, and Main ends without
                        // showing any message.
                        bool _CalibrationFlg = true;
                        // calibration.inf is looked up in the directory of the executing assembly.
                        calibrationFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\calibration.inf";

                        // The fallback strings after ?? apply only when a key is absent, which the
                        // save above normally prevents. A value that is present but not numeric
                        // fails TryParse instead; for example, ScanResolution set to 300dpi stops
                        // the start.
                        if (int.TryParse(ConfigurationManager.AppSettings["MarkRatio(%)"] ?? "1", out int tmpMarkRatio))
                        {
                            if (int.TryParse(ConfigurationManager.AppSettings["MarkRank(0-15)"] ?? "1", out int tmpMarkRank))
                            {
                                if (int.TryParse(ConfigurationManager.AppSettings["MarkRankHigher(0-15)"] ?? "1", out int tmpMarkRankHigher))
                                {
                                    
                                    if (int.TryParse(ConfigurationManager.AppSettings["ScanResolution"] ?? "200", out int tmpScanRes))
                                    {
                                        
                                        if (double.TryParse(ConfigurationManager.AppSettings["SkewMargin(inchi)"] ?? "0.25", out double tmpSkewMargin))
                                        {
                                            // The B4 skew-mark layout at the imaging origin
                                            // supplies the horizontal range StartX to EndX, which
                                            // is passed to the rank initialization along with the
                                            // calibration file.
                                            SkewMarks TmpOji = new SkewMarks(DocSize.DOC_B4, Spacings.Imageing_Origin);
                                            CellsRankHolder.InitializeBrightnessRankWithAverageValue(calibrationFile, TmpOji.StartX, TmpOji.EndX, true);
                                            // The mark thresholds are assigned after the
                                            // initialization call.
                                            CellsRankHolder.MarkRatio = tmpMarkRatio;
                                            CellsRankHolder.MarkRank = tmpMarkRank;
                                            CellsRankHolder.MarkRankHigher = tmpMarkRankHigher;
                                            _CalibrationFlg = false;
                                        }
                                    }
                                }
                            }
                        }


                        if (!_CalibrationFlg)
                        {
                            // Logs each setting as its expected type, so a value that would not
                            // parse shows up as a check line in the trace.
                            PutTraceByInt("SpecifiesTheImageAnalysisVersion");
                            PutTraceByBool("CreatingTraceLogs");
                            PutTraceByBool("ShowImageAnalysisTimeRequired");
                            PutTraceByBool("AssignIdFromFileName");
                            PutTraceByInt("MarkRatio(%)");
                            PutTraceByInt("MarkRank(0-15)");
                            PutTraceByInt("MarkRankHigher(0-15)");
                            PutTraceByInt("ScanResolution");
                            PutTraceByDouble("SkewMargin(inchi)");
                            PutTraceByBool("ExcuteOneShot");
                            PutTraceByDouble("AllowableWidthTM(Minimum:0.5)");

                            // Any exception escaping the message loop is written with its stack to
                            // the trace instead of propagating, and the outer finally block still
                            // releases the mutex.
                            try
                            {
                            // Both calls must come before the first window is created, so they
                            // precede constructing the context, which shows forms in its
                            // constructor.
                            Application.EnableVisualStyles();
                            Application.SetCompatibleTextRenderingDefault(false);

                            Application.Run(new CmApplicationContext());
                            }
                            catch (Exception e)
                            {
                                TraceTextWriter.TraceWithExStack(e, "       Main ERROR: ");
                            }
                        }

                        }
                    }
                finally
                {
                    // Mutexを解放する
                    if (hasHandle) mutex.ReleaseMutex();
                   

                }
            }
            if (restarting)
            {
                // Starts a new copy of this executable only after the using block has released the
                // mutex, so the new instance passes the single-start check.
                System.Diagnostics.Process.Start(Application.ExecutablePath);
            }
        }

        /// <summary>
        /// Exit closes the open forms and ends Application.Run, after which Main sees the flag and
        /// starts a new process.
        /// </summary>
        public static void RestartApplication()
        {
            restarting = true;
            Application.Exit();
        }
        /// <summary>
        /// Keeps the message loop alive while any of its hooked forms remains shown, and ends it
        /// with ExitThread once the shown count falls back to zero.
        /// </summary>
        internal class CmApplicationContext : ApplicationContext
        {
            private MainMenu _MdiMain;
            /// <summary>
            /// Incremented on Shown and decremented on Closed; reaching zero ends the message loop.
            /// </summary>
            private int _formCount;
            private Navigator.Navigator _navi;
            private Starter _frm;
            /// <summary>
            /// Holds a bit for each form that has been shown and whose Closing has not yet run.
            /// ActiveFormClose closes only forms whose bit is still set, so a form whose Closing
            /// already ran is not closed again through it.
            /// </summary>
            private ActiveForms ActForms;
            
            [Flags]
            private enum ActiveForms
            {
                /// <summary>
                /// Form1 is the bit used for the Starter form.
                /// </summary>
                MainMenu =0b001,
                Navigator=0b010,
                Form1=0b100
            }
            /// <summary>
            /// Creates the form with its parameterless constructor and hooks it like any other.
            /// </summary>
            private T AddForm<T>() where T : Form, new()
            {
                return AddForm(new T());
            }
            /// <summary>
            /// Subscribes the three lifecycle handlers and returns the form unshown; only the Shown
            /// event adds it to the count.
            /// </summary>
            private T AddForm<T>(T newForm) where T : Form
            {
                newForm.Shown += OnFormShown;
                newForm.Closed += OnFormClosed;
                newForm.Closing += OnFormClosing;

                return newForm;
            }
            private void OnFormShown(object sender, EventArgs e)
            {
                // Sets the bit for the form's type. The count rises for any hooked form, even one
                // that matches none of the three types.
                if (sender is MainMenu)
                    ActForms |= ActiveForms.MainMenu;
                else if (sender is Navigator.Navigator)
                    ActForms |= ActiveForms.Navigator;
                else if (sender is Starter)
                    ActForms |= ActiveForms.Form1;

                _formCount++;
            }
            /// <summary>
            /// Shows the forms in this order: main menu, navigator, then starter. The starter
            /// receives the main menu instance.
            /// </summary>
            public CmApplicationContext()
            {
                _formCount = 0;

                Application.ApplicationExit += OnApplicationExit;

                // Craete MainWindow
                _MdiMain = AddForm<MainMenu>();
                _MdiMain.Show();

                _navi = AddForm<Navigator.Navigator>();
                _navi.Show();

                _frm = AddForm(new Starter(_MdiMain));
                _frm.Show();
            }
            private void OnApplicationExit(object sender, EventArgs e)
            {
            }
            private void ActiveFormClose()
            {
                if (ActForms.HasFlag(ActiveForms.MainMenu))
                    _MdiMain.Close();

                if (ActForms.HasFlag(ActiveForms.Navigator))
                    _navi.Close();

                if (ActForms.HasFlag(ActiveForms.Form1))
                    _frm.Close();
            }
            /// <summary>
            /// Clears the closing form's bit. When the navigator or starter closes, the main menu
            /// is closed as well, and ActiveFormClose then closes any form whose bit is still set.
            /// The close is never cancelled, so closing the starter with all three open cascades
            /// through the main menu's own Closing to close the navigator too.
            /// </summary>
            private void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
            {
                if (sender is MainMenu && ActForms.HasFlag(ActiveForms.MainMenu))
                    ActForms &= ~ActiveForms.MainMenu;
                else if (sender is Navigator.Navigator && ActForms.HasFlag(ActiveForms.Navigator))
                {
                    ActForms &= ~ActiveForms.Navigator;
                    _MdiMain.Close();
                }
                else if (sender is Starter && ActForms.HasFlag(ActiveForms.Form1))
                {
                    ActForms &= ~ActiveForms.Form1;
                    _MdiMain.Close();
                }
                ActiveFormClose();
            }
            /// <summary>
            /// Counts the form as gone; when the last hooked form has closed, ExitThread ends
            /// Application.Run in Main.
            /// </summary>
            private void OnFormClosed(object sender, EventArgs e)
            {
                _formCount--;

                // 有効なFormが無くなったら抜ける
                if (_formCount == 0)
                    ExitThread();
            }


        }
    }

}
