/*
 * Splits each line of a file at every comma, with no quote handling; the file is read again on
 * each ReadLines call, and Dispose releases nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Checkmates.Reader.File
{
    /// <summary>
    /// カンマ区切りのファイルを一行ずつ項目に分けて読み込む（FileReader.Readで読む）。
    /// </summary>
    public class CsvParser : IDisposable
    {
        private readonly string _fileName;

        public CsvParser(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// 全行を読み込む
        /// </summary>
        /// <returns>行ごとの項目の配列（ファイルが無いか読めない場合は空）</returns>
        public List<string[]> ReadLines()
        {
            // A missing or unreadable file yields an empty list, not null.
            return (FileReader.Read(_fileName) ?? new string[0]).Select(line => line.Split(',')).ToList();
        }

        public void Dispose()
        {
        }
    }
}
