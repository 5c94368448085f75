/*
 * Reads an OMR configuration ini into an OmrConfigIni. Each single-valued setting is the whole
 * first line starting with its prefix, or null when no line matches. The file's lines and name are
 * stored in the inherited _datas and _fileName before the GetSimpleData and GetMultipulData
 * helpers are called with just a key. Any helper returning null aborts the load with null.
 */
using System;
using System.Linq;
using Checkmates.Entity;

namespace Checkmates.Reader.File
{
    public class OmrConfigIniFile : ConfigIniFile
    {
        /// <summary>
        /// OMRConfigデータを取得する
        /// </summary>
        /// <param name="fileName">OMRConfig.iniファイル名</param>
        /// <returns>成功：OMRConfigデータ、失敗：null</returns>
        public OmrConfigIni GetOmrConfigIni(string fileName)
        {
            if((_datas = Read(fileName))==null)
                return null;

            _fileName = fileName;

            var omrConfigIni = new OmrConfigIni
            {
                OmrCfg = _datas.Where(w => w.StartsWith("OMRCFG")).FirstOrDefault(),
                OmrJpg = _datas.Where(w => w.StartsWith("OMRJPG")).FirstOrDefault(),
                SheetConfig = _datas.Where(w => w.StartsWith("シート設定")).FirstOrDefault(),
                SheetSurface = _datas.Where(w => w.StartsWith("シート面")).FirstOrDefault(),
                TableCfg = _datas.Where(w => w.StartsWith("表面CFG")).FirstOrDefault(),
                BackCfg = _datas.Where(w => w.StartsWith("裏面CFG")).FirstOrDefault(),
                HorizontalSpacing = _datas.Where(w => w.StartsWith("横間隔")).FirstOrDefault(),
                VerticalSpacing = _datas.Where(w => w.StartsWith("縦間隔")).FirstOrDefault(),
                Mode = _datas.Where(w => w.StartsWith("MODE")).FirstOrDefault()
            };

            // The checks run in this order, and the first null discards everything gathered so
            // far.
            if ((omrConfigIni.IdentifyRows = GetSimpleData("識別行")) == null)
                return null;
            if ((omrConfigIni.IdentifyColumns = GetSimpleData("識別列")) == null)
                return null;
            if ((omrConfigIni.Blocks = GetMultipulData("BLOCK")) == null)
                return null;
            if ((omrConfigIni.Disps = GetMultipulData("DISP")) == null)
                return null;
            if ((omrConfigIni.Titles = GetMultipulStringData("TITLE")) == null)
                return null;
            if ((omrConfigIni.Boxes = GetMultipulData("BOX")) == null)
                return null;

            return omrConfigIni;
        }
    }
}
