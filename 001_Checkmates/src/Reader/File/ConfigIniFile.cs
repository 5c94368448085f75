/*
 * Reads lines already held in _datas and turns the lines whose key starts with a given name into
 * ordered lists of values. Each method sorts its lines by the number in the key. Each one stops at
 * the first malformed line with a warning dialog and returns null. Callers must set _datas and
 * _fileName first and check for null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Checkmates.Reader.File
{
    public class ConfigIniFile : FileReader
    {
        /// <summary>
        /// Raw lines that every method searches; nothing here sets it, so it must be filled before
        /// any call.
        /// </summary>
        protected string[] _datas;
        /// <summary>
        /// Used here only to name the file in warning messages.
        /// </summary>
        protected string _fileName;

        protected List<List<string>> GetMultipulStringData(string name)
        {
            var re = new List<List<string>>();

            var regex = new Regex(@"[^0-9]");

            // Any line that begins with name is picked, so Q also picks Q10. OrderBy parses every
            // picked key before the loop starts, so a key with no digits throws from int.Parse
            // rather than showing the warning.
            foreach (var data in _datas.Where(w => w.StartsWith(name))
                .Select(s => new { Datas = s, Index = int.Parse(regex.Replace(s.Split(Common.CSVSeparator)[0], "")) })
                .OrderBy(o => o.Index).Select(s => s.Datas))
            {
                var ds = data.Split(Common.CSVSeparator);
                // A line needs its key plus at least two values. For example, Q2,5,7 yields [5,7],
                // while Q2,5 ends the read and discards the rows already gathered.
                if (ds.Length < 3)
                {
                    MessageBox.Show(_fileName + "の" + data + "が間違っています。\n処理を継続できません。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                var ss = new List<string>();
                for (var i = 1; i < ds.Length; i++)
                {
                    ss.Add(ds[i]);
                }
                re.Add(ss);
            }
            return re;
        }

        protected List<List<int>> GetMultipulData(string name)
        {
            var re = new List<List<int>>();

            var regex = new Regex(@"[^0-9]");

            // Selection and order are the same as in GetMultipulStringData, but each value must
            // parse as an integer, or int.Parse throws.
            foreach (var data in _datas.Where(w => w.StartsWith(name))
                .Select(s => new { Datas = s, Index = int.Parse(regex.Replace(s.Split(Common.CSVSeparator)[0], "")) })
                .OrderBy(o => o.Index).Select(s => s.Datas))
            {
                var ds = data.Split(Common.CSVSeparator);
                if (ds.Length < 3)
                {
                    MessageBox.Show(_fileName + "の" + data + "が間違っています。\n処理を継続できません。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                var ss = new List<int>();
                for (var i = 1; i < ds.Length; i++)
                {
                    ss.Add(int.Parse(ds[i]));
                }
                re.Add(ss);
            }
            return re;
        }
        
        protected List<int> GetSimpleData(string name)
        {
            var re = new List<int>();

            // Ordered by the digits in the key, read as a number, as above, so key10 follows key2.
            foreach (var data in _datas.Where(w => w.StartsWith(name)).OrderBy(o => int.Parse(Regex.Replace(o.Split('=')[0], "[^0-9]", ""))))
            {
                var ds = data.Split('=');
                // N3=12 yields 12. A line with no = or with a second = is rejected.
                if (ds.Length != 2)
                {
                    MessageBox.Show(_fileName + "の" + data + "が間違っています。\n処理を継続できません。",
                        "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                re.Add(int.Parse(ds[1]));
            }
            return re;
        }
    }
}
