/*
 * Writes a CSV of per-student answers and item scores into the folder, named with a millisecond
 * timestamp. The header is built once, from the answer file named by the first row. Each row then
 * reads its own answer record file. The first builder holds the line, and the second collects the
 * trailing score columns before they are appended.
 */
using Checkmates.Entity;
using Checkmates.Reader.File;
using System;
using System.Data;
using System.IO;
using System.Text;

namespace Checkmates.Output.File
{
	public class PersonalScoreCsv
	{
		public bool Output(string folderName, EnumerableRowCollection<DataRow> dataRows)
		{
			//出力CSVファイルの作成
			StringBuilder csvTitle = new StringBuilder();
			StringBuilder csvTitle2 = new StringBuilder();
			UansFile uansFile = new UansFile();
			StreamWriter sw = null;
			try
			{
				sw = new StreamWriter(folderName + $"\\Test_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".csv", false, Encoding.UTF8);

				bool first = true;
				foreach (DataRow row in dataRows)
				{
					var csvData = new StringBuilder("");

					//ヘッダ行出力
					if (first)
					{
						first = false;

						// 解答ファイルを作る
						var ans = AnsFile.GetAns(Path.Combine(Common.RootPath, row["解答ファイル"].ToString()));
						// Only the first row's answer file decides the header. If it cannot be
						// read, the method returns false and the finally block still closes the
						// writer.
						if (ans == null)
						{
							return false;
						}

						csvTitle.Append("帳票名").Append(",");
						csvTitle.Append("科目コード").Append(",");
						csvTitle.Append("科目名").Append(",");
						csvTitle.Append("受験番号").Append(",");
						csvTitle.Append("氏名").Append(",");
						csvTitle.Append("教科").Append(",");
						var num = 1;
						foreach(var answer in ans)
						{
							// Items whose correct answer is "*" get no column. With three items
							// and one "*", the header gets two titles plus 個別得点1 and 個別得点2.
							if(answer.CollectAnswer != "*")
							{
								csvTitle.Append(answer.Title ?? "").Append(",");
								csvTitle2.Append(String.Format("個別得点{0}", num++)).Append(",");
							}
						}
						csvTitle2.Append("個別総得点");
						csvTitle.AppendLine(csvTitle2.ToString());
						sw.Write(csvTitle.ToString());
					}

					// Clearing both builders drops the header text that was already written, so
					// they can hold this row.
					csvTitle.Length = 0;
					csvTitle2.Length = 0;
					//１行ずつCSVファイルに書き込む
					csvTitle.Append(row["帳票名"].ToString()).Append(",");
					var no = row["No."].ToString();
					// No. is zero-padded to three digits, so "7" becomes "007".
					csvTitle.Append(int.Parse(no).ToString("D3")).Append(",");
					csvTitle.Append(row["科目名"].ToString()).Append(",");
					csvTitle.Append(row["受験番号"].ToString()).Append(",");
					csvTitle.Append(row["氏名"].ToString()).Append(",");
					csvTitle.Append(row["教科"].ToString()).Append(",");
					foreach (var uans in uansFile.ReadUans(Common.RootPath + "\\" + Common.FourDigitYear + "\\WorkOMR\\" + row["UansFile"].ToString()))
					{
						csvTitle.Append(uans.UserAnswer).Append(",");
						csvTitle2.Append(uans.CollectScoring).Append(",");
					}
					csvTitle2.Append(row["点数"].ToString());
					csvTitle.AppendLine(csvTitle2.ToString());
					sw.Write(csvTitle.ToString());
				}
			}
			catch (Exception ex)
			{
				Common.MessageBoxEx(ex,"");
				return false;
			}
			finally
			{
				if (sw != null)
				{
					sw.Close();
				}
			}
			return true;
		}
	}
}
