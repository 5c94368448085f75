/*
 * Builds an overall exam results sheet from an OverallResult and saves it as an Excel workbook.
 * Output first fills an object array with the summary figures, a header row and one row per
 * examinee. It then opens the template, writes the array in one assignment, borders the ranking
 * table and calls CreateSougouSeisekiHyou to fit the template's two charts to the data rows. Any
 * failure returns false.
 */
using System;
using System.Drawing;
using System.Linq;
using Checkmates.Entity;
using Microsoft.Office.Interop.Excel;

namespace Checkmates.Output.Excel
{
	public class OverallResultExcel : ExcelControl
	{

		/// <summary>
		/// Excel row 9 is the first examinee row: array rows 0–4 hold the summary, row 5 is blank,
		/// row 6 is the title and row 7 is the header, plus the 1-based offset.
		/// </summary>
		private const int _aggregateRow = 9;
		/// <summary>
		/// Excel column 13 is array column 12, the total. Column 14 is the deviation value.
		/// </summary>
		private const int _aggregateColTotal = 13;
		private const int _aggregateColStandardEviation = 14;

		/// <summary>
		/// Charts sit in column 16, one column right of the rank column (column 15).
		/// </summary>
		private const int _graphDispCol = 16;

		public bool Output(string fileName, OverallResult overallResult)
		{

			// create excel data
			object[,] valuesToInput = new object[overallResult.Personals.Count() + 8, 15];
			int row = 0;

			valuesToInput[row, 0] = "試験日";
			valuesToInput[row, 2] = DateTime.Now.ToString("yyyy/MM/dd");
			valuesToInput[row, 3] = "受験者数";
			valuesToInput[row, 4] = overallResult.Personals.Count();
			row++;

			valuesToInput[row, 0] = "試験名";
			valuesToInput[row, 3] = "平均点";
			valuesToInput[row, 4] = overallResult.Average;
			row++;

			valuesToInput[row, 3] = "最高点";
			valuesToInput[row, 4] = overallResult.MaxScore;
			row++;

			valuesToInput[row, 3] = "最低点";
			valuesToInput[row, 4] = overallResult.MinScore;
			row++;

			valuesToInput[row, 3] = "標準偏差";
			valuesToInput[row, 4] = overallResult.StandardDeviation;
			// Skips one row, leaving a blank row before the ranking title.
			row += 2;

			valuesToInput[row, 0] = "順位表";
			row++;

			int col = 0;
			valuesToInput[row, col++] = "No";
			valuesToInput[row, col++] = "学年";
			valuesToInput[row, col++] = "クラス・所属";
			valuesToInput[row, col++] = "番号";
			valuesToInput[row, col++] = "コード・種別";
			valuesToInput[row, col++] = "氏名";
			valuesToInput[row, col++] = "しめい";
			valuesToInput[row, col++] = Common.SubjectList[0];
			valuesToInput[row, col++] = Common.SubjectList[1];
			valuesToInput[row, col++] = Common.SubjectList[2];
			valuesToInput[row, col++] = Common.SubjectList[3];
			valuesToInput[row, col++] = Common.SubjectList[4];
			valuesToInput[row, col++] = "合計";
			valuesToInput[row, col++] = "偏差値";
			valuesToInput[row, col++] = "順位";

			int id = 0;
			SubjectResult subject;
			foreach (var personal in overallResult.Personals)
			{

				row++;
				col = 0;
				// No is a 1-based running count in Personals order, kept apart from Rank.
				valuesToInput[row, col++] = ++id;
				valuesToInput[row, col++] = personal.Grade;
				valuesToInput[row, col++] = personal.Clazz;
				valuesToInput[row, col++] = personal.ID;
				valuesToInput[row, col++] = personal.Code;
				valuesToInput[row, col++] = personal.MainName;
				valuesToInput[row, col++] = personal.SubName;
				foreach (var s in Common.SubjectList)
				{
					if (personal.Subjects.TryGetValue(s, out subject))
					{
						valuesToInput[row, col++] = subject.Score;
					}
					else
					{
						// A subject the examinee has no result for is written as 0, so later
						// columns do not shift.
						valuesToInput[row, col++] = 0;
					}
				}
				valuesToInput[row, col++] = personal.Total;
				valuesToInput[row, col++] = personal.Deviation;
				valuesToInput[row, col++] = personal.Rank;

			}

			// excel open
			if (!ExcelOpen(System.Windows.Forms.Application.StartupPath + "\\" + Common.総合成績表)) return false;

			// set active worksheet number 1
			if (SetActiveSheetNum(1) == null)
			{
				return false;
			}

			Microsoft.Office.Interop.Excel.Range range = null;

			try
			{

				// set value
				range = _xlSheet.Range[_xlRange[1, 1], _xlRange[valuesToInput.GetLength(0), valuesToInput.GetLength(1)]];
				// Excel places element [0,0] at A1, so the array's layout maps straight onto the
				// sheet.
				range.Value = valuesToInput;

				// collect borders
				ReleaseComObject(range);
				// Spans the header row to the last data row. For example, 30 examinees give rows
				// 8–38, columns A–O.
				range = _xlSheet.Range[_xlRange[8, 1], _xlRange[valuesToInput.GetLength(0), valuesToInput.GetLength(1)]];
				range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
				range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
				range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
				range.Borders.Color = Color.Black;

			}
			catch (Exception e)
			{

				// Shows the error, closes the workbook and fails. The finally block still releases
				// range.
				System.Windows.Forms.MessageBox.Show(e.Message + "\n" + e.StackTrace, "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				ExcelClose();
				return false;

			}
			finally
			{
				ReleaseComObject(range);
			}

			// Must run after the values are written, because the charts read those cells.
			CreateSougouSeisekiHyou(overallResult.Personals.Count());

			_xlRange[1, 3].Select();

			if (!ExcelSaveAs(fileName)) return false;
			ExcelClose();

			return true;

		}

		private void CreateSougouSeisekiHyou(long dataNum)
		{

			var chartObj = _xlSheet.ChartObjects(1);
			// Chart 1 plots the total column over the data rows. For example, dataNum 30 gives
			// M9:M38.
			chartObj.Chart.SetSourceData(_xlSheet.Range[_xlRange[_aggregateRow, _aggregateColTotal], _xlRange[_aggregateRow + dataNum - 1, _aggregateColTotal]]);
			chartObj.Top = _xlRange[_aggregateRow, _graphDispCol].Top;
			chartObj.Left = _xlRange[_aggregateRow, _graphDispCol].Left;
			// Height equals dataNum rows, measured by row 9's height.
			chartObj.Height = _xlRange[_aggregateRow, _graphDispCol].Height * dataNum;
			var chart = chartObj.Chart;
			chartObj.Select();
			chart.PlotArea.Top = -chartObj.Height;
			chart.PlotArea.Height = chartObj.Height;

			var chartObj2 = _xlSheet.ChartObjects(2);
			var series = chartObj2.Chart.SeriesCollection(1);
			// Chart 2 takes X values from the deviation column N and values from the No column A.
			series.XValues = _xlSheet.Range[_xlRange[_aggregateRow, _aggregateColStandardEviation], _xlRange[_aggregateRow + dataNum - 1, _aggregateColStandardEviation]];
			series.Values = _xlSheet.Range[_xlRange[_aggregateRow, 1], _xlRange[_aggregateRow + dataNum - 1, 1]];
			// Raised by a third of a row above row 9.
			chartObj2.Top = _xlRange[_aggregateRow, _graphDispCol].Top - (_xlRange[_aggregateRow, _graphDispCol].Height / 3);
			chartObj2.Left = _xlRange[_aggregateRow, _graphDispCol].Left;

			// Height in row units: 2 examinees give 4.4, 3 give 4.8, 8 give 10, and other counts
			// give 1.2 per examinee (30 gives 36).
			switch (dataNum)
			{
				case 2:
					chartObj2.Height = _xlRange[_aggregateRow, _graphDispCol].Height * dataNum;
					chartObj2.Height *= 2.2;
					break;
				case 3:
					chartObj2.Height = _xlRange[_aggregateRow, _graphDispCol].Height * dataNum;
					chartObj2.Height *= 1.6;
					break;
				case 8:
					chartObj2.Height = _xlRange[_aggregateRow, _graphDispCol].Height * (dataNum + 2);
					break;
				default:
					chartObj2.Height = _xlRange[_aggregateRow, _graphDispCol].Height * (dataNum * 1.2);
					break;
			}

			var chart2 = chartObj2.Chart;
			chartObj2.Select();
			chart2.PlotArea.Top = -chartObj2.Height;
			chart2.PlotArea.Height = chartObj2.Height;

			ReleaseComObject(series);
			ReleaseComObject(chart2);
			ReleaseComObject(chartObj);
			ReleaseComObject(chartObj2);

		}

	}

}
