/*
 * Works out which printed form a scanned sheet is by OR-ing a bit for each filled ID box into
 * FormIdBits, then comparing the result with the table of form names and ID values; it also holds
 * the answer-box coordinates for each form variant. A caller sets SheetName first, which clears
 * the found answers and resets FormIdBits. Each detected filled box is then passed to SetFormIdBit
 * or SetFormIdBitR, and IsMatchFormId or the double-sided checks read the accumulated value.
 * Coordinates are grid cells held as XYcod values, whose digit is a bit index for ID boxes and a
 * plain number for subject-ID boxes.
 */
using GeneralClass;
using System.Collections.Generic;
using System.Linq;

namespace ImageAnalysis
{

    /// <summary>
    /// 帳票IDと各設問の選択位置（塗りつぶされた４角のXY座標）データと図面データ
    /// </summary>
    public class FormIdAndCod
    {
        /// <summary>
        /// セットした帳票名に対応する帳票ID値
        /// </summary>
        private uint SheetBits;

        /// <summary>
        /// 帳票ID値（何も塗られていない（未判定）初期値は0）
        /// </summary>
        public uint FormIdBits { get; set; }

        /// <summary>
        /// 読み取った帳票ID値が、セットした帳票名の帳票ID値と一致するか
        /// </summary>
        /// <returns>一致すればTrue</returns>
        public bool IsMatchFormId()
        {
            // Exact equality of every bit, so one missing or extra filled box gives false.
            return FormIdBits == SheetBits;
        }

        /// <summary>
        /// 帳票IDの値をセットする
        /// </summary>
        /// <param name="x">塗りつぶされた4角の中心X座標</param>
        /// <param name="y">塗りつぶされた4角の中心Y座標</param>
        /// <param name="rank">4角塗りつぶしの最小個数（1,2は誤検出すぎて使いものにならない）</param>
        public void SetFormIdBit(int x, int y, int rank)
        {
            // Marks whose filled-corner count is below 9 are ignored, so only strong detections
            // set a bit.
            if (rank >= 9)
            {
                // First throws InvalidOperationException when (x, y) is not one of the nine cells
                // in FormIdXYcod, so callers must pass only those positions.
                int dig = FormIdXYcod.Where(e => e.xCod == x && e.yCod == y).First().digit;
                // BitFlags reverses the order, so digit 0 sets 256 and digit 8 sets 1; filled
                // digits 0, 1 and 2 give 256|128|64 = 448, the CM-001 entry. Because of the OR,
                // reporting the same cell twice changes nothing.
                FormIdBits |= BitFlags[dig];
            }
        }

        /// <summary>
        /// Back-side counterpart of SetFormIdBit with the same threshold and bit mapping, but it
        /// looks up cells in FormIdXYcodR.
        /// </summary>
        public void SetFormIdBitR(int x, int y, int rank)
        {
            if (rank >= 9)
            {
                // Throws like SetFormIdBit when (x, y) is not in FormIdXYcodR.
                int dig = FormIdXYcodR.Where(e => e.xCod == x && e.yCod == y).First().digit;
                FormIdBits |= BitFlags[dig];
            }
        }

        /// <summary>
        /// 最初が受検番号となる２面帳票の、表側か？
        /// </summary>
        /// <returns>２面帳票ならTrue</returns>
        public bool IsDoubleSidedFormFront()
        {
            bool ret = false;
            // A FormIdBits that matches no entry in sheetTable, including the initial value 0,
            // gives no name and so false.
            string shName = GetSheetTable(FormIdBits).Name;
            if (shName == "CM-101F" || shName == "CM-102F")
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 最初が受検番号となる２面帳票の、後ろ側か？
        /// </summary>
        public bool IsDoubleSidedFormBack()
        {
            bool ret = false;
            // Same lookup as the front check, so an ID value that is not in sheetTable gives false.
            string shName = GetSheetTable(FormIdBits).Name;
            if (shName == "CM-101R" || shName == "CM-102R")
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Backing field for SheetName; it is null until the setter first runs.
        /// </summary>
        private string sheetNameVar;
        /// <summary>
        /// 現在のセットしたい帳票名
        /// </summary>
        public string SheetName
        {
            get { return sheetNameVar; }
            set
            {
                sheetNameVar = value;
                // Answers found for the previous sheet are discarded whenever the name is
                // assigned, even when it is the same name.
                AnswerXYcod.Clear();
                // SheetBits is replaced only when the name is in sheetTable; otherwise it keeps
                // its earlier value.
                if (sheetTable.Any(e => e.Name == sheetNameVar))
                {
                    SheetBits = sheetTable.Where(e => e.Name == sheetNameVar).First().Digit;
                }
                // Resetting here keeps bits from the previous sheet out of the next match, so
                // SetFormIdBit calls must come after this setter.
                FormIdBits = 0;
            }
        }
        /// <summary>
        /// 帳票ID値を示すビットフラグ（マジックナンバー？なので、直さないでね!!）
        /// </summary>
        private uint[] BitFlags = new uint[]
        {
            256,//[8]
            128,//[7]
            64,//[6]
            32,//[5]
            16,//[4]
            8,//[3]
            4,//[2]
            2,//[1]
            1//[0]
        };

        /// <summary>
        /// 塗った領域を区別する座標
        /// </summary>
        public readonly XYcod[] FormIdXYcod =
        {
            new XYcod( 3, 1, 0),
            new XYcod( 4, 1, 1),
            new XYcod( 5, 1, 2),
            new XYcod( 6, 1, 3),
            new XYcod( 7, 1, 4),
            new XYcod( 8, 1, 5),
            new XYcod( 9, 1, 6),
            new XYcod(10, 1, 7),
            new XYcod(11, 1, 8),
        };

        /// <summary>
        /// Uses the same nine digits in the same columns 3 to 11 as FormIdXYcod, but on row 68;
        /// read by SetFormIdBitR.
        /// </summary>
        public readonly XYcod[] FormIdXYcodR =
        {
            new XYcod( 3, 68, 0),
            new XYcod( 4, 68, 1),
            new XYcod( 5, 68, 2),
            new XYcod( 6, 68, 3),
            new XYcod( 7, 68, 4),
            new XYcod( 8, 68, 5),
            new XYcod( 9, 68, 6),
            new XYcod(10, 68, 7),
            new XYcod(11, 68, 8),
        };


        /// <summary>
        /// 表テーブル
        /// </summary>
        private SheetTable[] sheetTable =
        {
            // CM=Cognitive and Motor Function Screening
            new SheetTable("CM-001", 448, new SheetInfo(true, new XYcod[]{ }, null)),
            new SheetTable("CM-002", 416, new SheetInfo(true, new XYcod[]{ }, null)),
            new SheetTable("CM-003", 400, new SheetInfo(true, new XYcod[]{ }, null)),
            new SheetTable("CM-004", 392, new SheetInfo(true, new XYcod[]{ }, null)),
            new SheetTable("CM-005", 388, new SheetInfo(true, new XYcod[]{ }, null)),
            new SheetTable("CM-006", 324, new SheetInfo(true, new XYcod[]{ }, null)),
            new SheetTable("CM-007", 386, new SheetInfo(true, new XYcod[]{ }, null)),

            new SheetTable("CM-101F",320, new SheetInfo( true,  SubjectId_101, Answer101F)),
            new SheetTable("CM-101R",321, new SheetInfo( false, new XYcod[]{ }, Answer101R)),

            new SheetTable("CM-102F",322, new SheetInfo( true,  SubjectId_102, Answer102F)),
            new SheetTable("CM-102R",323, new SheetInfo( false, new XYcod[]{ }, Answer102R)),
        };

        /// <summary>
        /// Subject-ID cells for CM-101F: each of columns 29 to 35 has a cell at row 62 with an even
        /// digit and one at row 65 with the odd digit just before it, covering 1 to 14.
        /// </summary>
        public static readonly XYcod[] SubjectId_101 =
        {
            new XYcod(29, 62, 2),
            new XYcod(29, 65, 1),
            new XYcod(30, 62, 4),
            new XYcod(30, 65, 3),
            new XYcod(31, 62, 6),
            new XYcod(31, 65, 5),
            new XYcod(32, 62, 8),
            new XYcod(32, 65, 7),
            new XYcod(33, 62,10),
            new XYcod(33, 65, 9),
            new XYcod(34, 62,12),
            new XYcod(34, 65,11),
            new XYcod(35, 62,14),
            new XYcod(35, 65,13),
        };

        /// <summary>
        /// Same layout as SubjectId_101, spread over columns 29 to 44, with digits 101 to 132.
        /// </summary>
        public static readonly XYcod[] SubjectId_102 =
        {
            new XYcod(29, 62, 102),
            new XYcod(29, 65, 101),
            new XYcod(30, 62, 104),
            new XYcod(30, 65, 103),
            new XYcod(31, 62, 106),
            new XYcod(31, 65, 105),
            new XYcod(32, 62, 108),
            new XYcod(32, 65, 107),
            new XYcod(33, 62, 110),
            new XYcod(33, 65, 109),
            new XYcod(34, 62, 112),
            new XYcod(34, 65, 111),
            new XYcod(35, 62, 114),
            new XYcod(35, 65, 113),
            new XYcod(36, 62, 116),
            new XYcod(36, 65, 115),
            new XYcod(37, 62, 118),
            new XYcod(37, 65, 117),
            new XYcod(38, 62, 120),
            new XYcod(38, 65, 119),
            new XYcod(39, 62, 122),
            new XYcod(39, 65, 121),
            new XYcod(40, 62, 124),
            new XYcod(40, 65, 123),
            new XYcod(41, 62, 126),
            new XYcod(41, 65, 125),
            new XYcod(42, 62, 128),
            new XYcod(42, 65, 127),
            new XYcod(43, 62, 130),
            new XYcod(43, 65, 129),
            new XYcod(44, 62, 132),
            new XYcod(44, 65, 131),
        };

        /// <summary>
        /// Being a value type, copies held in arrays and lists are independent; the Cfg loader and
        /// AddAnswerXYcod always store digit 0.
        /// </summary>
        public struct XYcod
        {
            public int xCod, yCod, digit;
            public XYcod(int x, int y, int dig)
            {
                xCod = x;
                yCod = y;
                digit = dig;
            }
        }

        /// <summary>
        /// ユーザーが正解と思った回答座標リストのうち、見つかったもの
        /// </summary>
        public List<XYcod> AnswerXYcod { get; set; } = new List<XYcod>();

        //帳票の形式ごとに正解データを用意する必要がある
        public static List<XYcod> Answer101F { get; set; } = new List<XYcod>();
        /// <summary>
        /// Static lists are created before any instance exists, so sheetTable's initializer stores
        /// these same List objects, and answers added to them later are seen through SheetInfo.Ans.
        /// </summary>
        public static List<XYcod> Answer101R { get; set; } = new List<XYcod>();
        public static List<XYcod> Answer102F { get; set; } = new List<XYcod>();
        public static List<XYcod> Answer102R { get; set; } = new List<XYcod>();

        /// <summary>
        /// 帳票IDを表すビットフィールドと回答記入欄の座標から帳票のバリエーションを特定する
        /// ビットフィールドの値はsheetTableで逆算して求めた
        /// </summary>
        internal struct SheetInfo
        {
            /// <summary>
            /// True for the CM-00x sheets and the F sides, false for the R sides.
            /// </summary>
            internal bool IsFront;
            /// <summary>
            /// Subject-ID cells, or an empty array for forms that have none.
            /// </summary>
            internal XYcod[] Cod;
            /// <summary>
            /// Null for the CM-00x sheets.
            /// </summary>
            internal List<XYcod> Ans;
            internal SheetInfo(bool isFront, XYcod[] cod, List<XYcod> ans)
            { IsFront = isFront; Cod = cod; Ans = ans; }
        }

        internal struct SheetTable
        {
            internal string Name;
            /// <summary>
            /// The value FormIdBits must equal for this form; every entry in sheetTable has a
            /// distinct value.
            /// </summary>
            internal uint Digit;
            internal SheetInfo Si;

            internal SheetTable(string name, uint dig, SheetInfo si)
            {
                Name = name; Digit = dig; Si = si;
            }
        }

        /// <summary>
        /// 帳票バリエーション決定用の目印座標テーブル
        /// </summary>
        internal SheetInfo GetSheetInfo(uint digit)
        {
            // First throws when digit matches no sheetTable entry, unlike GetSheetTable.
            return sheetTable.Where(e => e.Digit == digit).First().Si;
        }
        internal SheetTable GetSheetTable(uint digit)
        {
            // FirstOrDefault returns a default SheetTable (Name null, Digit 0) when nothing
            // matches, and the double-sided checks rely on that.
            return sheetTable.Where(e => e.Digit == digit).FirstOrDefault();
        }

        /// <summary>
        /// 回答記入欄の設問位置座標（真の座標 - 図面上の座標）
        /// </summary>
        public void AddAnswerXYcod(int x, int y)
        {
            // The digit field carries no meaning for answers and is set to 0.
            AnswerXYcod.Add(new XYcod(x, y, 0));
        }

        /// <summary>
        /// Cfgファイルから回答四角形の座標を取得。（Cfg=帳票用紙写真図面順のボックス座標軸）
        /// </summary>
        /// <param name="inputFile">読み込むCfgファイルのパス</param>
        /// <param name="target">読み込んだ座標の追加先</param>
        /// <returns>ファイルが開けなかったらfalse</returns>
        public bool LoadAnswerXYcodFromCfgFile(string inputFile, List<XYcod> target)
        {
            // A missing file is the only case that returns false, and target is then left
            // unchanged.
            if (System.IO.File.Exists(inputFile) == false)
            { return false; }

            // A StreamReader created without an encoding detects a BOM and otherwise reads the
            // file as UTF-8.
            using (System.IO.StreamReader sr = new System.IO.StreamReader(inputFile))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    string[] toks = line.Split(',');
                    // Lines without a comma are skipped, and any fields after the second are
                    // ignored.
                    if (2 <= toks.Length)
                    {
                        // The first field is the row (y) and the second the column (x), so
                        // "62,29,..." adds XYcod(29, 62, 0). int.Parse throws FormatException on a
                        // non-numeric field, and lines read before it stay added.
                        target.Add(new XYcod(int.Parse(toks[1]), int.Parse(toks[0]), 0));
                    }
                }
            }
            return true;
        }


    }
}
