/*
 * Holds the application's shared static state and helpers: folder paths built from the root folder
 * and the year setting, key=value lookups in text files, the system.ini reader and writer, an
 * error log, and pixel snapping for two mark-sheet layouts. RootPath is resolved lazily and
 * decides where system.ini lives, so SystemGet, FourDigitYear, WorkOmrPath and ReportFolder all
 * follow whatever root is set at the moment they run. The mark-sheet helpers read the static xDPI,
 * which has to be set first. Subject codes and names come from the [科目] section of system.ini; the
 * nested class loads them on first use and keeps them for the rest of the process.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Drawing;

using GeneralClass;

using Checkmates.Reader;

namespace Checkmates
{
    /// <summary>
    /// チェックメイツアプリ内で使用しているメソッドの定義クラス。
    /// </summary>
    public class Common
    {
        //メインフォーム
        public static MainMenu MainWindow;

        /// <summary>
        /// チェックメイツのシステムフォルダパス。
        /// </summary>
        public static string RootPath
        {
            // Until the setter is given a path (ROOTPATH in system.ini, the root-folder menu),
            // the folder under CommonApplicationData is used.
            get
            {
                // The default is computed on the first read only. Once rootPath holds a value,
                // later reads return it without touching the disk.
                if (rootPath == null)
                {
                    rootPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), SystemName);
                    // The drive-root folder is only checked so the user can be warned, once, when
                    // an old installation is still there. It is never used as the root path.
                    string chkPath = "C:\\" + SystemName;
                    // The warning needs both conditions: the new folder is missing and the
                    // drive-root folder exists. If the new folder already exists, no message is
                    // shown.
                    if (!Directory.Exists(rootPath) && Directory.Exists(chkPath))
                    {
                        System.Windows.Forms.MessageBox.Show("パス[ " + chkPath + " ]は旧システムです。\n消去願います。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }

                return rootPath;
            }

            set
            {
                // The value is not checked and is kept as given. Assigning null makes the next
                // read fall back to the default again.
                rootPath = value;
            }
        }

        /// <summary>
        /// 西暦「何年」を4桁に変換(設定の取次ぎ付き)
        /// </summary>
        public static string FourDigitYear
        {
            get
            {
                // The value is read from system.ini under RootPath, so changing RootPath changes
                // which year is seen.
                string year = SystemGet("FOUR_DIGIT_YEAR");
                // A missing file, a missing key and an empty value all come back as "". In each of
                // these cases the current year is used, and it is not written back.
                if (year == "")
                {
                    year = DateTime.Now.Year.ToString();
                }
                return year;
            }
            set
            {
                // The value is stored through WriteIni in system.ini. The setter returns nothing,
                // so a failed write shows up only as WriteIni's own message box.
                WriteIni("FOUR_DIGIT_YEAR", value);
            }
        }

        /// <summary>
        /// 業務フォルダ(試験\クラス\科目)の置き場 &lt;root&gt;\&lt;year&gt;\WorkOMR
        /// </summary>
        public static string WorkOmrPath
        {
            // Both RootPath and the year are read on every access. A root R with year setting Y
            // gives R\Y\WorkOMR.
            get { return Path.Combine(RootPath, FourDigitYear, "WorkOMR"); }
        }

        /// <summary>
        /// ツリー(試験\クラス\科目)で選んだ科目の業務フォルダ。科目が選ばれていなければ知らせてnull
        /// </summary>
        /// <param name="verb">「取り込む」など、メッセージの科目の前に付ける語</param>
        public static string SelectedJobFolder(System.Windows.Forms.TreeView tree, string verb)
        {
            var node = tree.SelectedNode;
            // Level 2 is the third tier (exam, class, subject). No selection, or a tier-0 or
            // tier-1 node, is refused with a message and null, so callers must test for null.
            if (node == null || node.Level != 2)
            {
                System.Windows.Forms.MessageBox.Show(verb + "科目を選択してください。", "確認", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return null;
            }
            // The two parents give the exam and class folder names. For example, subject node 数学
            // under class 1組 under exam 期末 gives WorkOmrPath\期末\1組\数学.
            return Path.Combine(WorkOmrPath, node.Parent.Parent.Text, node.Parent.Text, node.Text);
        }

        /// <summary>
        /// H6マークシートのXの基準取得（DataMatrix使用なし）
        /// </summary>
        /// <returns>X</returns>
        public static double Get_Xstart_6H(double xstart, int Mode)
        {
            //マークの幅
            float Mark_W = (float)(0.17145000000000002 * xDPI) / 2.54f;

            // Positions are snapped to a grid whose origin is pixel 138, and anything left of the
            // origin is clamped to it. At xDPI 200 the mark width is 13.5, so an input of 100
            // becomes 138 and returns (int)(138 − 13.5 + 0.5) = 125.
            if (xstart < 138)
            {
                xstart = 138;
            }
            else
            {
                xstart -= 138;
                // This is the grid pitch in pixels: the constant times xDPI/2.54, which is dots
                // per centimetre. At xDPI 200 it is about 33.32. xDPI must be nonzero before any
                // of these helpers run.
                float MarkCnt_Permilli_W = (float)(0.423164 * xDPI) / 2.54f;
                // This is the number of pitches to the nearest grid line, rounded half up. At xDPI
                // 200 an input of 200 gives 200 − 138 = 62, and 62 / 33.32 ≈ 1.86, + 0.5, gives 2.
                int MarkCnt_W = (int)((double)xstart / MarkCnt_Permilli_W + 0.5);	//マーク何個分か

                // Mode 0 (OMR) moves one grid line further than any other value. In the example,
                // Mode 0 gives (int)(3 × 33.32 + 0.5) = 100 and other modes give (int)(2 × 33.32 +
                // 0.5) = 67.
                if (Mode == 0)
                {
                    //OMR
                    xstart = (int)((MarkCnt_W + 1) * MarkCnt_Permilli_W + 0.5);
                }
                else
                {
                    //OMRChild
                    xstart = (int)(MarkCnt_W * MarkCnt_Permilli_W + 0.5);
                }

                // This converts back to absolute pixels: 238 for Mode 0 and 205 otherwise.
                xstart += 138;
            }

            // The result is moved left by the mark width and rounded, so 238 gives 225 and 205
            // gives 192. Although the return type is double, the value is always whole.
            return (int)(xstart - Mark_W + 0.5);
        }

        /// <summary>
        /// H6マークシート　左書きのXの基準取得（DataMatrix使用なし）
        /// </summary>
        /// <returns>X左書き</returns>
        public static double Get_Xstart_6H_sayuu(double xstart)
        {
            //マークの幅
            float Mark_W = (float)(0.17145000000000002 * xDPI) / 2.54f;

            // This uses the same origin and pitch as Get_Xstart_6H but has no Mode step.
            if (xstart < 138)
            {
                xstart = 138;
            }
            else
            {
                xstart -= 138;
                float MarkCnt_Permilli_W = (float)(0.423164 * xDPI) / 2.54f;
                int MarkCnt_W = (int)((double)xstart / (double)MarkCnt_Permilli_W + 0.5);   //マーク何個分か

                // The position is snapped to the nearest grid line only. At xDPI 200 an input of
                // 200 gives 2 pitches, 67 pixels, and 205 after the origin is added back.
                xstart = (int)(MarkCnt_W * MarkCnt_Permilli_W + 0.5);
                xstart += 138;
            }

            // The mark width is added instead of subtracted, giving a point right of the grid
            // line: (int)(205 + 13.5 + 0.5) = 219.
            return (int)(xstart + Mark_W + 0.5);
        }

        /// <summary>
        /// H6マークシートのYの基準取得（DataMatrix使用なし）
        /// </summary>
        /// <returns>Y</returns>
        public static double Get_Ystart_6H(double ystart, int Mode)
        {
            //マークの幅
            float Mark_W = (float)(0.11811 * xDPI) / 2.54f;

            // The Y grid starts at 109.5 and uses the X pitch. It is still scaled by xDPI, so both
            // axes are taken to have the same resolution.
            if (ystart < 109.5)
                ystart = 109.5;
            else
            {
                ystart -= 109.5;
                float MarkCnt_Permilli_W = (float)(0.423164 * xDPI) / 2.54f;
                // At xDPI 200 an input of 150 gives 150 − 109.5 = 40.5, and 40.5 / 33.32 ≈ 1.22, +
                // 0.5, gives 1 pitch.
                int MarkCnt_W = (int)((double)ystart / (double)MarkCnt_Permilli_W + 0.5);	//マーク何個分か

                // Mode 0 takes one step more, giving (int)(2 × 33.32 + 0.5) = 67. Other modes give
                // (int)(33.32 + 0.5) = 33.
                if (Mode == 0)
                {
                    //OMR
                    ystart = (int)((MarkCnt_W + 1) * MarkCnt_Permilli_W + 0.5);
                }
                else
                {
                    //OMRChild
                    ystart = (int)(MarkCnt_W * MarkCnt_Permilli_W + 0.5);
                }

                ystart += 109.5;
            }

            // The mark height is about 9.3 pixels at xDPI 200. With Mode 0, 109.5 + 67 = 176.5
            // returns (int)(176.5 − 9.3 + 0.5) = 167.
            return (int)(ystart - Mark_W + 0.5);
        }

        /// <summary>
        /// H6マークシート左書きのYの基準取得（DataMatrix使用なし）
        /// </summary>
        /// <returns>Y左書き</returns>
        public static double Get_Ystart_6H_sayuu(double ystart)
        {
            //マークの幅
            float Mark_W = (float)(0.11811 * xDPI) / 2.54f;

            // This uses the same Y grid as Get_Ystart_6H without the Mode step. The mark height is
            // added, so the point lies below the grid line.
            if (ystart < 109.5)
            {
                ystart = 109.5;
            }
            else
            {
                ystart -= 109.5;
                float MarkCnt_Permilli_W = (float)(0.423164 * xDPI) / 2.54f;
                int MarkCnt_W = (int)((double)ystart / (double)MarkCnt_Permilli_W + 0.5);	//マーク何個分か

                // The position is snapped to the nearest grid line. For example, 40.5 gives 1
                // pitch, or 33 pixels, so ystart becomes 142.5 and the result is (int)(142.5 + 9.3
                // + 0.5) = 152.
                ystart = (int)(MarkCnt_W * MarkCnt_Permilli_W + 0.5);

                ystart += 109.5;
            }

            return (int)(ystart + Mark_W + 0.5);
        }

        /// <summary>
        /// H5マークシートのXの基準取得（DataMatrix使用なし）
        /// </summary>
        /// <returns>X</returns>
        public static double Get_Xstart_5H(double xstart, int Mode)
        {
            //マークの幅
            float Mark_W = (float)(0.20955000000000001 * xDPI) / 2.54f;

            // The 5H layout has its X origin at 150 and a wider pitch. At xDPI 200 the pitch is 40
            // pixels and the mark width is 16.5.
            if (xstart < 150)
                xstart = 150;
            else
            {
                xstart -= 150;
                float MarkCnt_Permilli_W = (float)(0.508 * xDPI) / 2.54f;
                // For example, 235 − 150 = 85, and 85 / 40 = 2.125, + 0.5, gives 2 pitches.
                int MarkCnt_W = (int)((double)xstart / MarkCnt_Permilli_W + 0.5);	//マーク何個分か

                // Mode 0 gives 3 × 40 = 120 and other modes give 80. After the origin is added,
                // 270 returns 254 and 230 returns 214.
                if (Mode == 0)
                {
                    //OMR
                    xstart = (int)((MarkCnt_W + 1) * MarkCnt_Permilli_W + 0.5);
                }
                else
                {
                    //OMRChild
                    xstart = (int)(MarkCnt_W * MarkCnt_Permilli_W + 0.5);
                }

                xstart += 150;
            }

            return (int)(xstart - Mark_W + 0.5);
        }

        /// <summary>
        /// H5マークシート左書きのXの基準取得（DataMatrix使用なし）
        /// </summary>
        /// <returns>X左書き</returns>
        public static double Get_Xstart_5H_sayuu(double xstart)
        {
            //マークの幅
            float Mark_W = (float)(0.20955000000000001 * xDPI) / 2.54f;

            // This uses the same origin and pitch as Get_Xstart_5H, with no Mode step, and the
            // width is added. For example, 235 gives 2 pitches, then 230, then (int)(230 + 16.5 +
            // 0.5) = 247.
            if (xstart < 150)
            {
                xstart = 150;
            }
            else
            {
                xstart -= 150;
                float MarkCnt_Permilli_W = (float)(0.508 * xDPI) / 2.54f;
                int MarkCnt_W = (int)((double)xstart / (double)MarkCnt_Permilli_W + 0.5);	//マーク何個分か

                xstart = (int)(MarkCnt_W * MarkCnt_Permilli_W + 0.5);
                xstart += 150;
            }

            return (int)(xstart + Mark_W + 0.5);
        }

        /// <summary>
        /// H5マークシートのYの基準取得（DataMatrix使用なし）
        /// </summary>
        /// <returns>Y</returns>
        public static double Get_Ystart_5H(double ystart, int Mode)
        {
            //マークの幅
            float Mark_W = (float)(0.1397 * xDPI) / 2.54f;

            // The 5H Y grid starts at 87.6. At xDPI 200 the pitch is about 33.33 pixels and the
            // mark height is 11.
            if (ystart < 87.6)
            {
                ystart = 87.6;
            }
            else
            {
                ystart -= 87.6;
                float MarkCnt_Permilli_W = (float)(0.42331640000000004 * xDPI) / 2.54f;
                // At xDPI 200 an input of 150 gives 150 − 87.6 = 62.4, and 62.4 / 33.33 ≈ 1.87, +
                // 0.5, gives 2 pitches.
                int MarkCnt_W = (int)((double)ystart / (double)MarkCnt_Permilli_W + 0.5);	//マーク何個分か

                if (Mode == 0)
                {
                    //OMR
                    ystart = (int)((MarkCnt_W + 1) * MarkCnt_Permilli_W + 0.5);
                }
                else
                {
                    //OMRChild
                    ystart = (int)((MarkCnt_W + 1) * MarkCnt_Permilli_W + 0.5);
                }

                ystart += 87.6;
            }

            // In the example, the step added in the branch makes 3 pitches, or 100 pixels. That is
            // 187.6 in absolute terms, returned as (int)(187.6 − 11 + 0.5) = 177.
            return (int)(ystart - Mark_W + 0.5);
        }

        /// <summary>
        /// H5マークシート左書きのYの基準取得（DataMatrix使用なし）
        /// </summary>
        /// <returns>Y左書き</returns>
        public static double Get_Ystart_5H_sayuu(double ystart)
        {
            //マークの幅
            float Mark_W = (float)(0.1397 * xDPI) / 2.54f;

            // This uses the same grid as Get_Ystart_5H without the extra step, and the mark height
            // is added. For example, 150 gives 2 pitches, 67 pixels and 154.6, returned as
            // (int)(154.6 + 11 + 0.5) = 166.
            if (ystart < 87.6)
            {
                ystart = 87.6;
            }
            else
            {
                ystart -= 87.6;
                float MarkCnt_Permilli_W = (float)(0.42331640000000004 * xDPI) / 2.54f;
                int MarkCnt_W = (int)((double)ystart / (double)MarkCnt_Permilli_W + 0.5);	//マーク何個分か

                ystart = (int)(MarkCnt_W * MarkCnt_Permilli_W + 0.5);

                ystart += 87.6;
            }
        
            return (int)(ystart + Mark_W + 0.5);
        }

        /// <summary>
        /// 基本情報ファイルから名称人数科目を問わず、項目ごとに読み込む。
        /// </summary>
        /// <param name="fileName">読み込む基本情報　ファイル名</param>
        /// <param name="key">検索する項目キー</param>
        /// <returns>読み込んだデータ</returns>
        public static ArrayList GetStringDataList(string fileName, string key)
        {
            ArrayList wArray = new ArrayList();

            // A null result from FileReader.Read gives an empty list rather than an exception.
            string[] lines = FileReader.Read(fileName);

            if (lines == null)
            {
                return wArray;
            }

            // The key is matched as a plain prefix, so the key TITLE also picks up lines such as
            // TITLE2=...; matches keep their file order.
            var wStr = lines.Where(w => w.StartsWith(key));

            foreach (string str in wStr)
            {
                // Exactly one '=' is required. "TITLE=a,b,c" gives the value a,b,c, while "TITLE"
                // or "TITLE=a=b" is rejected.
                string[] lineData = str.Split('=');

                //データ部が無い、もしくは分割結果が3以上
                if (lineData.Length != 2)
                {
                    System.Windows.Forms.MessageBox.Show(fileName + 
                                                        "\n" + 
                                                        str + 
                                                        "\nフォーマットが合っていません", 
                                                        "警告", 
                                                         System.Windows.Forms.MessageBoxButtons.OK, 
                                                         System.Windows.Forms.MessageBoxIcon.Exclamation);
                    // One malformed line discards every value gathered so far, so the caller gets
                    // either all values or none.
                    wArray.Clear();

                    return wArray;
                }

                wArray.Add(lineData[1]);
            }

            return wArray;
        }

        /// <summary>
        /// 基本情報ファイルから名称人数科目を問わず、項目ごとに一件読み込む
        /// </summary>
        /// <param name="fileName">読み込む基本情報　ファイル名</param>
        /// <param name="key">検索する項目キー</param>
        /// <returns>読み込んだデータ</returns>
        public static string GetStringData(string fileName, string key)
        {
            string wStr = string.Empty;
            string[] lines = FileReader.Read(fileName);

            if (lines == null)
            {
                return wStr;
            }

            // Here the '=' is part of the prefix, so the key NAME does not match a line starting
            // NAMES=.
            key = key + "=";
            // SingleOrDefault gives null when nothing matches. It throws InvalidOperationException
            // when two lines start with the same key=.
            wStr = lines.Where(w => w.StartsWith(key)).SingleOrDefault();

            if (wStr == null)
            {
                //キーが対象ファイル内に存在していないため、ブランクを返す。
                wStr = "";

                return wStr;
            }

            // A value that itself contains '=' splits into three or more parts and is treated as
            // unset.
            lines = wStr.Split('=');

            //データ部が無い、もしくは分割結果が3以上
            if (lines.Length != 2)
            {
                //キーに対する設定は行われておらず、フォーマットが合っていないためブランクを返す。
                wStr = "";

                return wStr;
            }

            return lines[1];
        }

        /// <summary>
        /// ファイル（帳票型A）よりデータ部の「タイトル」を読みだす。
        /// </summary>
        /// <param name="FilePath">読み込む帳票型Aの帳票型ファイル</param>
        /// <returns>データ部の「タイトル」の配列</returns>
        public static ArrayList OCR_GetTitle(string FilePath)
        {
            ArrayList retResult = new ArrayList();

            // Each TITLE value is expected to hold three comma-separated fields, and the first
            // field is the title.
            ArrayList wArray = GetStringDataList(FilePath, "TITLE");

            foreach (string str in wArray)
            {
                string[] lines = str.Split(',');

                //データ部が無い、分割結果が足りない
                if (lines.Length != 3)
                {
                    // Any entry with a field count other than three empties the whole result. For
                    // example, a,b,c gives a, while a,b or a,b,c,d clears the list.
                    retResult.Clear();

                    return retResult;
                }

                retResult.Add(lines[0]);
            }

            return retResult;
        }

        /// <summary>
        /// ファイル（帳票型A）よりデータ部の「Type」を読みだす。
        /// </summary>
        /// <param name="FilePath">読み込む帳票型Aの帳票型ファイル</param>
        /// <returns>データ部の「Type」の配列</returns>
        public static ArrayList OCR_GetType(string FilePath)
        {
            ArrayList retResult = new ArrayList();

            // This reads the same TITLE entries as OCR_GetTitle, so the two lists line up index
            // for index when every entry has three fields.
            ArrayList wArray = GetStringDataList(FilePath, "TITLE");

            foreach (string str in wArray)
            {
                string[] lines = str.Split(',');

                //分割結果が足りない場合、ブランクを設定する。
                //Type部はブランクでの設定を行うため、チェックしない。
                if (lines.Length > 2)
                {
                    retResult.Add(lines[2]); 
                }
                else
                {
                    retResult.Add("");
                }
            }
            
            return retResult;
        }

        /// <summary>
        /// 引数のキーに対応する値を返す
        /// </summary>
        /// <param name="SyetemName"></param>
        /// <returns></returns>
        public static string SystemGet(string SyetemName)
        {
            // The same system.ini that WriteIni writes, in the root folder in use.
            string iniFile = Path.Combine(RootPath, "system.ini");

            // A missing file, a null read and an absent key all give "", the same as an empty
            // value.
            if (!System.IO.File.Exists(iniFile))
            {
                return "";
            }

            string[] lines = FileReader.Read(iniFile);

            if (lines == null)
            {
                return "";
            }

            // The name is a plain prefix without '='. Two matching lines make SingleOrDefault
            // throw InvalidOperationException.
            string wStr = lines.Where(w => w.StartsWith(SyetemName)).SingleOrDefault();

            if (wStr == null)
            {
                return "";
            }

            lines = wStr.Split('=');

            // Only the text between the first and second '=' is returned.
            return lines[1];
        }

        /// <summary>
        /// iniファイルへ書き込む。fileName未定義の場合、system.iniに書き込む。
        /// </summary>
        /// <param name="key">対応KEY</param>
        /// <param name="val">書き込む値</param>
        /// <param name="fileName">書込み先ファイル</param>
        /// <returns>書込みに成功したか。</returns>
        public static bool WriteIni(string key, string val, string fileName = null)
        {
            bool ret = false;
            
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    // A null or empty fileName means the shared system.ini under RootPath, which
                    // is the file SystemGet reads.
                    fileName = Path.Combine(RootPath, "system.ini");
                }
                
                string[] lines = FileReader.Read(fileName);
                // If the read yields null, nothing is written and false is returned.
                if (lines == null)
                {
                    return false;
                }

                key = key + "=";
                // A key that is not yet present is appended as one key=value line ending in CRLF,
                // in Shift_JIS. An empty file also takes this path, so the rebuild below always
                // has at least one line.
                if (!(lines.Any(w => w.StartsWith(key))))
                {
                    return FileReader.AppendWrite(fileName, (key + val + "\r\n"), Reader.File.CharacterCode.SJIS);
                }

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < lines.Length; i++)
                {
                    // Every line starting with key= is replaced, so duplicates all get the new
                    // value. Other lines are copied unchanged.
                    sb.AppendLine(lines[i].StartsWith(key) ? (key + val) : lines[i]);
                }
                // This drops the final character of the line break that AppendLine added after the
                // last line.
                sb.Length -= 1;

                // The whole file is rewritten in Shift_JIS, and the result of the write becomes
                // the return value.
                ret = FileReader.Write(fileName, sb.ToString(), Reader.File.CharacterCode.SJIS);
            }
            catch (Exception ex)
            {
                // Any exception is shown and traced, and false is returned.
                System.Windows.Forms.MessageBox.Show("@WriteIniファイルの書込みに失敗しました。管理者に連絡して下さい。key:" + key + " val" + val, "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                TraceTextWriter.TraceWithTimeStamp("Write Error Name:" + fileName + " ex:" + ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// インストールフォルダにログを出力する
        /// </summary>
        /// <param name="msg">I/Oエラーメッセージ</param>
        public static void OutputErrLog(string msg)
        {
            try
            {
                // A failure here is ignored. If the folder cannot be created, opening the file
                // below fails and is handled there.
                System.IO.Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + @"\Log");
            }
            catch
            {
            }
            try
            {
                // One file per day is appended in Shift_JIS, in the folder created above (same case,
                // for file systems that tell "log" from "Log").
                System.IO.StreamWriter os = new System.IO.StreamWriter(System.Windows.Forms.Application.StartupPath + @"\Log\log_" + DateTime.Now.ToString("yyyyMMdd") + ".log", true, System.Text.Encoding.GetEncoding("Shift_JIS"));

                // The console output is redirected to this file so that Console.WriteLine writes
                // the log line, and given back afterwards, since the file is closed.
                var stdout = Console.Out;
                Console.SetOut(os);

                // Each entry is one line in the form [yyyy/MM/dd HH:mm:ss] message: msg.
                Console.WriteLine("[" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "] message: " + msg);

                os.Dispose();
                Console.SetOut(stdout);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("フォルダに書き込みできません、「" + System.Windows.Forms.Application.StartupPath + "」フォルダの属性を書き込み可能にして下さい。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // If the log cannot be written, the application is asked to exit after the
                // message.
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// 補助で使用するチェックソフトや、情報整理資料データのみで使用する。
        /// 項目に対する解答パターンを返す。
        /// </summary>
        /// <param name="FileName">チェックソフトが参照している情報整理資料データ</param>
        /// <param name="項目名">答え合わせ　設問別表の「適用名称１」内項目名</param>
        /// <returns>項目に対する解答パターン</returns>
        public static string 解答パターン取得(string FileName, string 項目名)
        {
            // The value stored for 項目名 is split by commas, and the fourth field is the answer
            // pattern. For example, a,b,c,P gives P. A missing key gives "", which is one field,
            // so "" is returned.
            string[] lines = GetStringData(FileName, 項目名).Split(',');
            if (lines.Length < 4)
            {
                return "";
            }

            return lines[3];
        }

        /// <summary>
        /// 正答色変更ダイアログを表示し、システムファイルに保存する。
        /// </summary>
        /// <returns></returns>
        public static bool SetCorrectColorCorrectingData()
        {
            // The dialog opens on the current colour. Cancel leaves both the field and system.ini
            // untouched and returns false.
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();

            //フルオープン
            colorDialog.FullOpen = true;
            //フルオープン可能
            colorDialog.AllowFullOpen = true;
            //ヘルプ
            colorDialog.ShowHelp = true;

            //色
            colorDialog.Color = CorrectColorCorrectingData;

            //[OK]がクリック 
            if (colorDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }

            CorrectColorCorrectingData = colorDialog.Color;
            // The colour is saved as an HTML colour string, which ColorTranslator.FromHtml can
            // turn back into a Color. The true returned below reflects the dialog result, not the
            // write.
            WriteIni("データ修正時の正答の色", ColorTranslator.ToHtml(colorDialog.Color));

            return true;
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="fName"></param>
        public static void MessageBoxEx(Exception ex, string fName = "")
        {
            // The trace is written before the dialog is shown. It holds only the message and
            // fName, while the dialog also shows the stack trace.
            TraceTextWriter.TraceWithTimeStamp("@MessageBoxEx mes:" + ex.Message + " fileName:" + fName);
            System.Windows.Forms.MessageBox.Show(ex.Message + "\n\n/_/_/_/_/_/_/_/_/_/_/StackTrace/_/_/_/_/_/_/_/_/_/_/\n" + ex.StackTrace, "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// X方向DPI
        /// </summary>
        public static short xDPI;

        /// <summary>
        /// H6SHIKI
        /// </summary>
        public const int H6 = 0;
        /// <summary>
        /// H5SHIKI
        /// </summary>
        public const int H5 = 1;
        /// <summary>
        /// NONE
        /// </summary>
        public const int NONE = -1;
        /// <summary>
        /// OMR
        /// </summary>
        public const int OMR = 0;
        /// <summary>
        /// OMR_6H
        /// </summary>
        public const int OMR_6H = 1;
        /// <summary>
        /// OMR_5H
        /// </summary>
        public const int OMR_5H = 2;
        /// <summary>
        /// OCR
        /// </summary>
        public const int OCR = 5;
        /// <summary>
        /// SEISA
        /// </summary>
        public const int SEISA = 8;
        /// <summary>
        /// TIMING
        /// </summary>
        public const int TIMING = 10;
        /// <summary>
        /// OMR_6H_CHILD
        /// </summary>
        public const int OMR_6H_CHILD = 20;
        /// <summary>
        /// OMR_5H_CHILD
        /// </summary>
        public const int OMR_5H_CHILD = 30;

        /// <summary>
        /// 識別指数表
        /// </summary>
        public static string 識別指数表;
        /// <summary>
        /// 個人結果表
        /// </summary>
        public static string 個人結果表;
        /// <summary>
        /// 設問別選択率表
        /// </summary>
        public static string 設問別選択率表;
        /// <summary>
        /// 得点分布表
        /// </summary>
        public static string 得点分布表;
        /// <summary>
        /// 総合成績表
        /// </summary>
        public static string 総合成績表;
        /// <summary>
        /// 精査結果
        /// </summary>
        public static string 精査結果;
        /// <summary>
        /// 帳票保存先フォルダ
        /// </summary>
        public static string 帳票保存先フォルダ;
        /// <summary>
        /// 帳票の出力先（帳票保存先フォルダ、未設定なら &lt;root&gt;\&lt;year&gt;\WorkExcel）
        /// </summary>
        public static string ReportFolder
        {
            // The folder is recomputed on each read, so a change to 帳票保存先フォルダ, RootPath or the
            // year takes effect immediately.
            get { return string.IsNullOrEmpty(帳票保存先フォルダ) ? Path.Combine(RootPath, FourDigitYear, "WorkExcel") : 帳票保存先フォルダ; }
        }
        /// <summary>
        /// 帳票読み込み枚数
        /// </summary>
        public static string 帳票読み込み枚数;

        /// <summary>
        /// データ修正時の正答の色
        /// </summary>
        public static Color CorrectColorCorrectingData;

        /// <summary>
        /// 無記入エラー
        /// </summary>
        public const int NOMARK_ERROR = -2;
        /// <summary>
        /// 重複マークエラー
        /// </summary>
        public const int DOUBLE_ERROR = -1;

        /// <summary>
        /// 未使用
        /// </summary>
        public static int ErrFlag = 0;
        /// <summary>
        /// フォーム判定成功
        /// </summary>
        public static int Flag09 = 0;
        /// <summary>
        /// 取込を停止して「不良用紙」へ直送する。
        /// </summary>
        public static bool stopFlag = false;
        /// <summary>
        /// 致命的なエラー
        /// </summary>
        public static int ScanErr = 0;


        /// <summary>
        /// 未使用
        /// </summary>
        public static string Timing = "";

        /// <summary>
        /// 成績処理システム名
        /// </summary>
        static readonly string SystemName = "Checkmates";
        /// <summary>
        /// This holds an ENUM_ReadFlag value as a plain int, so comparisons need a cast.
        /// </summary>
        public static int ReadFlag = 0;

        /// <summary>
        /// ReadFlag の値
        /// </summary>
        public enum ENUM_ReadFlag
        {
            None = 0,
            Load = 1,
            Regenerate = 2,
        }

        /// <summary>
        /// OCR変換
        /// </summary>
        public static bool OCR変換 = false;
        /// <summary>
        /// ダイアログ
        /// </summary>
        public static bool ダイアログ = false;
        /// <summary>
        /// 自動用紙判定
        /// </summary>
        public static bool 自動用紙判定 = true;
        /// <summary>
        /// 取込範囲
        /// </summary>
        public static bool 取込範囲 = false;
        /// <summary>
        /// 閾値
        /// </summary>
        public static int 閾値 = 3;
        /// <summary>
        /// 差分閾値
        /// </summary>
        public static int 差分閾値 = 3;

        /// <summary>
        /// ビットマップ作成の最大リトライ回数
        /// </summary>
        public static int CreateBmpMaxRetry = 30;

        /// <summary>
        /// OMR読み込みの最大リトライ回数
        /// </summary>
        public static int ReadOMRMaxRetry = 40;


        /// <summary>
        /// OCR読み込みの最大リトライ回数
        /// </summary>
        public static int ReadOCRMaxRetry = 30;

        /// <summary>
        /// OCR結果取得の最大リトライ回数
        /// </summary>
        public static int ReadOCRResultMaxRetry = 70;
        /// <summary>
        /// 未使用
        /// </summary>
        public static int FormFlag = 0;

        /// <summary>
        /// 科目リスト
        /// </summary>
        public static List<string> SubjectList = new List<string> 
        { 
            "国語", 
            "数学", 
            "英語", 
            "理科", 
            "社会" 
        };		

        /// <summary>
        /// CSVセパレータ
        /// </summary>
        public static char[] CSVSeparator = new char[] { '=', ',' };

        /// <summary>
        /// システムフォルダパス
        /// </summary>
        private static string rootPath;

        /// <summary>
        /// 科目系へ処理を分離する。
        /// </summary>
        public static class Sub46
        {
            /// <summary>
            /// 科目辞書を取得する。
            /// </summary>
            private static bool InitSubject()
            {
                bool ret = false;
                // The whole system.ini is read in Shift_JIS, the same encoding WriteIni uses.
                string f = System.IO.File.ReadAllText(System.IO.Path.Combine(Common.RootPath, "system.ini"), Encoding.GetEncoding("shift-jis"));
                // Everything from the [科目] header onward is split into lines, and lines[0] is the
                // header itself. The section must exist, because IndexOf returns -1 otherwise and
                // Substring throws.
                string[] lines = f.Substring(f.IndexOf("[科目]")).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

                // Both maps are rebuilt from scratch on each load.
                dicCodeToName.Clear();
                dicNameToCode.Clear();

                int eCnt = 0;
                // The first line after the header carries the entry count after '='. If it is not
                // a number, false is returned with both maps empty.
                if (int.TryParse(lines[1].Split('=')[1], out eCnt))
                {
                    ret = true;
                    for (int i = 0; i < eCnt; i++)
                    {
                        // Each of the next eCnt lines is read as x=code,name, and only the text
                        // after '=' is used.
                        string[] vals = lines[2 + i].Split('=')[1].Split(',');
                        int code = 0;
                        if (int.TryParse(vals[0], out code))
                        {
                            // Codes are stored as three-digit strings, so code 7 becomes "007". A
                            // repeated code or name makes Add throw ArgumentException.
                            dicCodeToName.Add((string.Format("{0:D3}", code)), vals[1]);
                            dicNameToCode.Add(vals[1], string.Format("{0:D3}", code));
                        }
                        else
                        {
                            // A non-numeric code stops the load, and the entries read before it
                            // stay in the maps.
                            ret = false;
                            break;
                        }
                    }
                }

                return ret;
            }

            /// <summary>
            /// 科目コードに対する科目名を取得する
            /// </summary>
            /// <param name="key"></param>
            /// <returns></returns>
            public static string GetName(string key)
            {
                string retStr = "";
                // The map is loaded on first use only. A partial load leaves entries behind, so a
                // later call sees Count > 0 and does not reload.
                if (dicCodeToName.Count > 0)
                {
                    // The key must be the three-digit form, "007" rather than "7". An unknown key
                    // makes the indexer throw KeyNotFoundException.
                    retStr = dicCodeToName[key];
                }
                else if (InitSubject())
                {
                    retStr = dicCodeToName[key];
                }
                // "" is returned only when the load fails and the map is still empty.
                return retStr;
            }

            /// <summary>
            /// 科目に対する科目マスタの科目コードを取得する
            /// </summary>
            /// <param name="key">科目</param>
            /// <returns></returns>
            public static int GetCode(string key)
            {
                // A result of -1 means the map could not be loaded.
                int ret = -1;
                Action<string> act = (k) =>
                {
                    int parseVal = 0;
                    // The stored three-digit code is parsed back, so "007" gives 7. An unknown
                    // name makes the indexer throw KeyNotFoundException.
                    if (int.TryParse(dicNameToCode[k], out parseVal))
                    {
                        ret = parseVal;
                    }
                };

                if (dicNameToCode.Count > 0)
                {
                    act(key);
                }
                else if (InitSubject())
                {
                    act(key);
                }
                return ret;
                
            }

            /// <summary>
            /// 科目コードから科目名への辞書
            /// </summary>
            private static Dictionary<string, string> dicCodeToName = new Dictionary<string, string>();

            /// <summary>
            /// 科目名から科目コードへの辞書
            /// </summary>
            private static Dictionary<string, string> dicNameToCode = new Dictionary<string, string>();
        }
    }
}
