/*
 * Builds an Omr record from a file read in one step as a single line split on commas. It returns
 * null when the read gives null or the field count is wrong.
 */
using Checkmates.Entity;
using System;
using System.IO;
using System.Windows.Forms;

namespace Checkmates.Reader.File
{
    public class OmrFile : FileReader
    {
        public static Omr GetOmr(string fileName)
        {
            var datas=FileReader.OneStepRead(fileName, null);
            if (datas == null)
            {
                return null;
            }
            var ds = datas.Split(',');
            // Exactly ten fields are required.
            if (ds.Length != 10)
            {
                MessageBox.Show(fileName + "のデータが壊れています。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            var i = 0;
            // The i++ initializers run in the order listed, so fields map by position, from
            // SheetName first to SubjectCode last.
            var re = new Omr()
            {
                SheetName = ds[i++],
                Subject = ds[i++],
                Jobs = ds[i++],
                ConfigName = ds[i++],
                Charge = ds[i++],
                Date = ds[i++],
                Sides = ds[i++],
                AnsFileName = ds[i++],
                NameMasterFile = ds[i++],
                SubjectCode = ds[i++],
            };
            return re;
        }
    }
}
