/*
 * Fills an OcrConfigIni from the BLOCK, DISP and TITLE sections through the ConfigIniFile lookup
 * helpers. It returns null if the file cannot be read or any lookup returns null.
 */
using Checkmates.Entity;

namespace Checkmates.Reader.File
{
    public class OcrConfigIniFile : ConfigIniFile
    {
        /// <summary>
        /// OCRConfigデータを取得する
        /// </summary>
        /// <param name="fileName">OCR_帳票名.iniファイル名</param>
        /// <returns>成功：OCRConfigデータ、失敗：null</returns>
        public OcrConfigIni GetOcrConfigIni(string fileName)
        {
            if ((_datas = Read(fileName)) == null)
                return null;

            // Both inherited fields are set before the first lookup, and only after a successful
            // read.
            _fileName = fileName;

            var ocrConfigIni = new OcrConfigIni();

            // OCRのBLOCKnは番号一つだけを持つ。
            if ((ocrConfigIni.Blocks = GetSimpleData("BLOCK")) == null)
                return null;
            if ((ocrConfigIni.Disps = GetMultipulData("DISP")) == null)
                return null;
            if ((ocrConfigIni.Titles = GetMultipulStringData("TITLE")) == null)
                return null;

            return ocrConfigIni;
        }
    }
}
