/*
 * Fills a template workbook with a review table of answer-sheet records and saves it under a new
 * name. Output copies each grid row's cells into an object array first, then uses the inherited
 * ExcelControl helpers to open the template, paste the array in one assignment, frame the table,
 * select a cell and save. Failure to open, pick the sheet, paste or save returns false.
 */
using Checkmates.Reader.Json;
using MsExcel = Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Checkmates.Output.Excel
{
	public class DataReviewOutput : ExcelControl
	{
		public bool Output(string fileName, IEnumerable<DataGridViewRow> dataRows)
		{
			// 出力する２次元配列を設定
			object[,] array = new object[dataRows.Count() + 4, 11];

			// The array has four extra rows: the date line, the test-name line, a blank line and
			// the column headers. Its 11 columns match the header labels, so 3 grid rows give a 7
			// by 11 array.
			int row = 0;
			array[row, 0] = "試験日";
			array[row, 1] = DateTime.Now.ToString("yyyy/MM/dd");

			row++;
			array[row, 0] = "試験名";

			// Skipping a row leaves a blank line, so the headers land at index 3, which is Excel
			// row 4.
			row += 2;
			int col = 0;
			array[row, col++] = "番号";
			array[row, col++] = "イメージファイル名";
			array[row, col++] = "取り込み日時";
			array[row, col++] = "認識日時";
			array[row, col++] = "状態";
			array[row, col++] = "学年";
			array[row, col++] = "クラス";
			array[row, col++] = "番号";
			array[row, col++] = "コード";
			array[row, col++] = "氏名";
			array[row, col++] = "しめい";

			int csvCount = 0;
			foreach (DataGridViewRow data in dataRows)
			{
				row++;
				++csvCount;
				col = 0;
				// The first column is a running count from 1, not a value read from the grid.
				array[row, col++] = csvCount.ToString();
				array[row, col++] = data.Cells["ImageFile"].Value.ToString();
				array[row, col++] = data.Cells["ImportDate"].Value.ToString();
				array[row, col++] = data.Cells["RecognizeDate"].Value.ToString();
				array[row, col++] = data.Cells["Status"].Value.ToString();
				array[row, col++] = data.Cells["Grade"].Value.ToString();
				array[row, col++] = data.Cells["Class"].Value.ToString();
				array[row, col++] = data.Cells["ID"].Value.ToString();
				array[row, col++] = data.Cells["Code"].Value.ToString();
				array[row, col++] = data.Cells["StudentMainName"].Value.ToString();
				array[row, col++] = data.Cells["StudentSubName"].Value.ToString();
			}

			if (!ExcelOpen(Application.StartupPath + "\\" + Common.精査結果))
			{
				return false;
			}
			if (SetActiveSheetNum(1) == null)
			{
				return false;
			}


			MsExcel.Range xlRangePaste = null;
			try
			{
				// Excel cells are 1-based and the array is 0-based, so a 7 by 11 array fills A1 to
				// K7.
				xlRangePaste = _xlSheet.Range[_xlRange[1, 1], _xlRange[array.GetLength(0), array.GetLength(1)]];
				xlRangePaste.Value = array;

				// 罫線の描き方
				ReleaseComObject(xlRangePaste);
				// Starting at Excel row 4 frames only the header and data rows. The xlEdge indexes
				// draw the block's outline, not lines between cells.
				xlRangePaste = _xlSheet.Range[_xlRange[4, 1], _xlRange[array.GetLength(0), array.GetLength(1)]];
				xlRangePaste.Borders[MsExcel.XlBordersIndex.xlEdgeLeft].LineStyle = MsExcel.XlLineStyle.xlContinuous;
				xlRangePaste.Borders[MsExcel.XlBordersIndex.xlEdgeRight].LineStyle = MsExcel.XlLineStyle.xlContinuous;
				xlRangePaste.Borders[MsExcel.XlBordersIndex.xlEdgeTop].LineStyle = MsExcel.XlLineStyle.xlContinuous;
				xlRangePaste.Borders[MsExcel.XlBordersIndex.xlEdgeBottom].LineStyle = MsExcel.XlLineStyle.xlContinuous;
				xlRangePaste.Borders.Color = Color.Black;
			}
			catch (Exception ex)
			{
				MessageBox.Show($"{ex.Message}\n{ex.StackTrace}", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ExcelClose();
				return false;
			}
			finally
			{
				if (xlRangePaste != null)
				{
					ReleaseComObject(xlRangePaste);
				}
			}

			// 選択セルを設定
			_xlRange[1, 2].Select();
			if (!ExcelSaveAs(fileName))
			{
				return false;
			}
			ExcelClose();
			return true;
		}
	}
}
