/*
 * Static text-file helpers shared by the reader classes. Read returns a file's lines and
 * OneStepRead its whole text. Write, AppendWrite and WriteAllLines all pass through WriteText, and
 * every method gets its encoding from GetEncoding. Reads report failure only by returning null and
 * writing a trace line, whereas writes also show a warning box and return false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Checkmates.Reader.File;
using GeneralClass;

namespace Checkmates.Reader
{
    /// <summary>
    /// テキストファイルの読み書き。ConfigIniFile などの読み込みクラスの基底。
    /// 読み込みは既定で Shift_JIS、BOM 付きの UTF-8 はそのまま UTF-8 として読む。
    /// </summary>
    public class FileReader
    {
        /// <summary>
        /// 文字コードに対応するエンコーディング。
        /// </summary>
        protected static Encoding GetEncoding(CharacterCode? code)
        {
            // Null and SJIS both map to code page 932; UTF8 maps to an encoding that writes a byte
            // order mark.
            return code == CharacterCode.UTF8 ? new UTF8Encoding(true) : Encoding.GetEncoding(932);
        }

        /// <summary>
        /// ファイルを行ごとに読み込む。
        /// </summary>
        /// <returns>行の配列（空のファイルは空の配列）、ファイルが無いか読めない場合 null</returns>
        public static string[] Read(string fileName, CharacterCode? code = null)
        {
            try
            {
                // A missing file returns null without a trace entry, unlike an exception.
                if (!System.IO.File.Exists(fileName))
                    return null;

                var lines = new List<string>();
                // FileShare.ReadWrite lets the file be read while another process has it open for
                // writing. The reader also detects a byte order mark, which overrides the
                // requested encoding, so UTF-8 files with a BOM read correctly under the Shift_JIS
                // default.
                using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var sr = new StreamReader(fs, GetEncoding(code), true))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                        lines.Add(line);
                }
                // An empty file gives an empty array, which callers can tell apart from the null
                // of a missing file.
                return lines.ToArray();
            }
            catch (Exception ex)
            {
                TraceTextWriter.TraceWithTimeStamp("Read Error Name:" + fileName + " ex:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// ファイル全体を一つの文字列として読み込む（末尾の改行は除く）。
        /// </summary>
        /// <returns>読み込んだ文字列、ファイルが無いか読めない場合 null</returns>
        public static string OneStepRead(string fileName, CharacterCode? code = null)
        {
            try
            {
                if (!System.IO.File.Exists(fileName))
                    return null;

                using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var sr = new StreamReader(fs, GetEncoding(code), true))
                {
                    // Every trailing CR and LF is removed, e.g. "a\r\nb\r\n\r\n" becomes "a\r\nb";
                    // inner line breaks stay.
                    return sr.ReadToEnd().TrimEnd('\r', '\n');
                }
            }
            catch (Exception ex)
            {
                TraceTextWriter.TraceWithTimeStamp("Read Error Name:" + fileName + " ex:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// ファイルを作成（上書き）してテキストをそのまま書き込む。
        /// </summary>
        public static bool Write(string fileName, string text, CharacterCode code = CharacterCode.SJIS)
        {
            return WriteText(fileName, text, code, false);
        }

        /// <summary>
        /// ファイルの末尾にテキストをそのまま追加する。
        /// </summary>
        public static bool AppendWrite(string fileName, string text, CharacterCode code = CharacterCode.SJIS)
        {
            return WriteText(fileName, text, code, true);
        }

        /// <summary>
        /// 各行に改行を付けてファイルを作成（上書き）する。
        /// </summary>
        public static bool WriteAllLines(string fileName, IEnumerable<string> lines, CharacterCode code = CharacterCode.SJIS)
        {
            var sb = new StringBuilder();
            foreach (var line in lines)
                sb.Append(line).Append("\r\n");
            // Each line, the last one included, ends with CRLF, so lines a and b write
            // "a\r\nb\r\n"; no lines gives an empty file.
            return WriteText(fileName, sb.ToString(), code, false);
        }

        private static bool WriteText(string fileName, string text, CharacterCode code, bool append)
        {
            try
            {
                // With append false the file is created or overwritten; with true the text goes at
                // the end, and the file is created if absent.
                using (var sw = new StreamWriter(fileName, append, GetEncoding(code)))
                {
                    sw.Write(text);
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceTextWriter.TraceWithTimeStamp("Write Error Name:" + fileName + " ex:" + ex.Message);
                MessageBox.Show(fileName + "\nファイルの書込みに失敗しました。\n" + ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }
    }
}
