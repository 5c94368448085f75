using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Checkmates.Reader.File
{
    /// <summary>
    /// カンマ区切りのファイルを一行ずつ項目に分けて読み込む。
    /// </summary>
    public class CsvParser : IDisposable
    {
        private StreamReader _reader;

        /// <summary>
        /// ファイルを開く。ファイルが無い場合は何も読まない。
        /// </summary>
        public CsvParser(string fileName)
        {
            if (System.IO.File.Exists(fileName))
                _reader = new StreamReader(fileName, Encoding.GetEncoding(932), true);
        }

        /// <summary>
        /// 全行を読み込む
        /// </summary>
        /// <returns>行ごとの項目の配列（ファイルが無い場合は空）</returns>
        public List<string[]> ReadLines()
        {
            var lines = new List<string[]>();
            if (_reader == null)
                return lines;

            string line;
            while ((line = _reader.ReadLine()) != null)
                lines.Add(line.Split(','));
            return lines;
        }

        public void Dispose()
        {
            _reader?.Dispose();
            _reader = null;
        }
    }
}
