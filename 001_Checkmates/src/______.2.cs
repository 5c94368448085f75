/*
 * Saves a sheet definition and manages its entries in the index files. button6_Click checks the
 * selected sheet, the JPG, the identification rows and columns, and, for double-sided sheets, both
 * face CFG files. It then registers the sheet name in OMR.ini and OCR.ini and writes that sheet's
 * own files. listBox5 is a scratch buffer shared by every method here: each one clears it, fills
 * it from a file or from the grids, and writes it out. The methods must therefore run one at a
 * time, and none can use what another left in the buffer. The delete methods remove the selected
 * sheet's DATA entry and renumber the rest, and button5_Click clears the definition being edited.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Checkmates
{
	#region Comment
	/// <summary>
	/// 帳票定義処理
	/// </summary>
	#endregion Comment
	public partial class 帳票定義処理 : Form
	{
		/// <summary>
		/// セットボタン処理
		/// </summary>
		private void button6_Click(object sender, System.EventArgs e)
		{
			// Each check returns right after its warning, so no file is written unless every check
			// passes.
			if( comboBoxOMR.Text == "" )
			{
				MessageBox.Show("帳票を選択して下さい。", "確認",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			
			if( labelJpgFileName.Text == "" )
			{
				MessageBox.Show("マークシート(JPGファイル)を選択して下さい。", "確認",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			//識別行のチェック
			if( 識別行1.Text == "" || 識別行2.Text == "" || 識別行3.Text == "" || 識別行4.Text == "")
			{
				MessageBox.Show("識別行を選択して下さい。", "確認",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				// Focus goes to the first box of the group, even when a later box is the empty
				// one.
				識別行1.Focus();
				return;
			}
			//識別列のチェック
			if( 識別列1.Text == "" || 識別列2.Text == "" || 識別列3.Text == "" || 識別列4.Text == "")
			{
				MessageBox.Show("識別列を選択して下さい。", "確認",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				識別列1.Focus();
				return;
			}
            // Only double-sided sheets need both CFG names; for single-sided sheets the boxes may
            // stay empty and are saved as empty values.
            if (radioButton両面.Checked)
            {
                //表、裏面のCFG指定チェック
                if (textBox表CFG.Text == "")
                {
                    MessageBox.Show("表面のCFGファイルを選択して下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    textBox表CFG.Focus();
                    return;
                }
                if (textBox裏CFG.Text == "")
                {
                    MessageBox.Show("裏面のCFGファイルを選択して下さい。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    textBox裏CFG.Focus();
                    return;
                }
            }
			//マスタ設定処理
			OMR_DataSet();
			// Both index files get the sheet name before the per-sheet files are written, and each
			// call reloads listBox5 from its own file.
			OCR_DataSet();

			//ファイル出力
			OMR_FileSet(comboBoxOMR.Text);
			OCR_FileSet(comboBoxOMR.Text);

			MessageBox.Show("帳票データを保存しました。", "保存",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		/// <summary>
		/// OMR_DataSet
		/// </summary>
		private void OMR_DataSet()
		{
			int i;
			// DataFlg becomes 1 if the sheet is already listed; DataCnt ends as the count of DATA
			// lines seen plus one, which numbers a new entry.
			int DataFlg = 0;

			int DataCnt = 1; ;
            

			DataCnt = 1;
			// Sorted must stay false so that Insert keeps the file's line order; a sorted ListBox
			// would reorder the lines before they are written back.
			listBox5.Sorted = false;
			listBox5.Items.Clear();

			string FilePath = Common.RootPath + @"\OMR.ini";
			string[] lines = Checkmates.Reader.FileReader.Read(FilePath,null);
			// If the file cannot be read, the sheet is not registered and the file is left
			// untouched.
			if( lines == null )
			{
				return;
			}
			this.listBox5.Items.AddRange(lines);
			
			DataFlg = 0;
			for ( i = 0; i < listBox5.Items.Count; ++i )
			{
                // IndexOf matches "DATA" anywhere in the line, and Split('=')[1] is the text after
                // the first '='; a matching line with no '=' would throw here.
                if(listBox5.Items[i].ToString().IndexOf("DATA") != -1)
                {
                    if(listBox5.Items[i].ToString().Split('=')[1] == comboBoxOMR.Text)
                    {
                        DataFlg = 1;
                    }
                    DataCnt++;
                }

				// Example: with lines [OMR], DATA1=A, DATA2=B, [X] and sheet C selected, the scan
				// stops at i=3 with DataCnt=3, so DATA3=C is inserted before [X].
				if( listBox5.Items[i].ToString().IndexOf("[OMR]") == -1 && listBox5.Items[i].ToString().IndexOf("[") != -1 )
				{
					break;
				}
			}
			if( DataFlg == 0 )
			{
				// DataCnt still 1 means no DATA line was seen, so the [OMR] header is written
				// first unless it is already there; the new entry goes where the scan stopped,
				// before any later section.
				if( DataCnt == 1 && listBox5.Items.IndexOf("[OMR]") == -1 )
				{
					// i++ moves the insert point past the new header, so the DATA line lands below
					// it.
					listBox5.Items.Insert(i++, "[OMR]");
				}
				listBox5.Items.Insert(i, "DATA" + DataCnt  + "=" + comboBoxOMR.Text);
			}

			//リストボックスの値をファイル出力する
			StreamWriter cs;
			// The whole file is rewritten from the buffer in the system's default ANSI encoding.
			cs = new StreamWriter(FilePath,false,System.Text.Encoding.Default);
			for( i = 0; i < listBox5.Items.Count; i++ )
			{
                cs.WriteLine(listBox5.Items[i].ToString());
            }
                cs.Close();

        }

		/// <summary>
		/// OCR_DataSet
		/// </summary>
		private void OCR_DataSet()
		{
			// Works like OMR_DataSet, but on OCR.ini and its [OCR] section; the registered name is
			// still comboBoxOMR.Text, so both index files list the same sheet.
			int i;
			int DataFlg = 0;
			int DataCnt = 1; ;

			DataCnt = 1;
			listBox5.Sorted = false;
			listBox5.Items.Clear();
			string FilePath = Common.RootPath + @"\OCR.ini";
			string[] lines = Checkmates.Reader.FileReader.Read(FilePath,null);
			if(lines == null )
			{
				return;
			}
			this.listBox5.Items.AddRange(lines);

			DataFlg = 0;
			for( i = 0; i < listBox5.Items.Count; ++i )
			{
				if( listBox5.Items[i].ToString().IndexOf("DATA") != -1 )
				{
					if(listBox5.Items[i].ToString().Split('=')[1] == comboBoxOMR.Text)
						DataFlg = 1;
					DataCnt++;
				}
				if( listBox5.Items[i].ToString().IndexOf("[OCR]") == -1 && listBox5.Items[i].ToString().IndexOf("[") != -1 )
				{
					break;
				}
			}
			if( DataFlg == 0 )
			{
				if( DataCnt == 1 && listBox5.Items.IndexOf("[OCR]") == -1 )
				{
					listBox5.Items.Insert(i++, "[OCR]");
				}
				listBox5.Items.Insert(i, "DATA" + DataCnt  + "=" + comboBoxOMR.Text);
			}

			//リストボックスの値をファイル出力する
			StreamWriter cs;
			cs = new StreamWriter(FilePath,false,System.Text.Encoding.Default);
			for( i = 0; i < listBox5.Items.Count; i++ )
			{
				cs.WriteLine(listBox5.Items[i].ToString());
			}
			cs.Close();

		}
		/// <summary>
		/// OMR_DataDelete
		/// </summary>
		private void OMR_DataDelete(string OmrData)
		{
			int i;
			int DataFlg = 0;
			int DataCnt = 1; ;

			DataCnt = 1;
			listBox5.Sorted = false;
			listBox5.Items.Clear();
			string FilePath = Common.RootPath + @"\OMR.ini";
			string[] lines = Checkmates.Reader.FileReader.Read(FilePath,null);
			if(lines == null)
			{
				return;
			}
			this.listBox5.Items.AddRange(lines);
			DataFlg = 0;
			// The first DATA line whose value equals the selected sheet is found, and break leaves
			// i on it; if none is found, i ends at Count and nothing is removed.
			for( i = 0; i < listBox5.Items.Count; ++i )
			{
				if(listBox5.Items[i].ToString().IndexOf("DATA") != -1)
				{
					if(listBox5.Items[i].ToString().Split('=')[1] == comboBoxOMR.Text)
					{
						DataFlg = 1; //指定したファイルが存在する
						break;
					}
				}
			}
			if( DataFlg == 1 )
			{
				listBox5.Items.RemoveAt(i);
			}

			DataCnt = 1;
			// Renumbering covers every line containing DATA in the whole file, not only the [OMR]
			// section. Example: DATA1=A, DATA2=B, DATA3=C with B removed becomes DATA1=A, DATA2=C.
			for( i = 0; i < listBox5.Items.Count; ++i )
			{
				if(listBox5.Items[i].ToString().IndexOf("DATA") != -1)
				{
					String[] Val = listBox5.Items[i].ToString().Split('=');
					String SendStr = "DATA" + DataCnt + "=" + Val[1];
					listBox5.Items[i] = SendStr;
					DataCnt++;
				}
			}
			// Unlike the registration methods, this writes back in Shift-JIS through
			// FileReader.WriteAllLines.
			Checkmates.Reader.FileReader.WriteAllLines(FilePath,listBox5.Items.Cast<string>(),Checkmates.Reader.File.CharacterCode.SJIS);
		}

		/// <summary>
		/// OCR_DataDelete
		/// </summary>
		private void OCR_DataDelete(string OmrData)
		{
			// Mirrors OMR_DataDelete for OCR.ini.
			int i;
			int DataFlg = 0;
			int DataCnt = 1; ;

			DataCnt = 1;
			listBox5.Sorted = false;
			listBox5.Items.Clear();
			string FilePath = Common.RootPath + @"\OCR.ini";
			string[] lines = Checkmates.Reader.FileReader.Read(FilePath,null);
			if(lines == null)
			{
				return;
			}
			this.listBox5.Items.AddRange(lines);

			DataFlg = 0;
			for( i = 0; i < listBox5.Items.Count; ++i )
			{
				if(listBox5.Items[i].ToString().IndexOf("DATA") != -1)
				{
					if(listBox5.Items[i].ToString().Split('=')[1] == comboBoxOMR.Text)
					{
						DataFlg = 1; //指定したファイルが存在する
						break;
					}
				}
			}
			if( DataFlg == 1 )
			{
				listBox5.Items.RemoveAt(i);
			}

			DataCnt = 1;
			for( i = 0; i < listBox5.Items.Count; ++i )
			{
				if(listBox5.Items[i].ToString().IndexOf("DATA") != -1)
				{
					String[] Val = listBox5.Items[i].ToString().Split('=');
					String SendStr = "DATA" + DataCnt + "=" + Val[1];
					listBox5.Items[i] = SendStr;
					DataCnt++;
				}
			}
			Checkmates.Reader.FileReader.WriteAllLines(FilePath,listBox5.Items.Cast<string>(),Checkmates.Reader.File.CharacterCode.SJIS);
		}

		/// <summary>
		/// OMRファイル出力設定
		/// </summary>
		/// <param name="Syubetsu"></param>
		private void OMR_FileSet(System.String Syubetsu)
		{
			// OMR_<Syubetsu>.ini is built in listBox5: settings first, then BLOCK/DISP/TITLE lines
			// for each OMR title row, then BOX lines. FIELD_<Syubetsu>.ini, the .oya file and the
			// .cfg file are written directly from the grids and frames.
			int i;
			listBox5.Sorted = false;
			listBox5.Items.Clear();
			// The header and CFG name use comboBoxOMR.Text, while the file names use Syubetsu;
			// button6_Click passes that same text.
			listBox5.Items.Add("[" + comboBoxOMR.Text + "]");

			listBox5.Items.Add("OMRCFG=" + comboBoxOMR.Text + ".cfg");
			listBox5.Items.Add("OMRJPG=" + labelJpgFileName.Text);
			listBox5.Items.Add("識別行1=" + 識別行1.Text);
			listBox5.Items.Add("識別行2=" + 識別行2.Text);
			listBox5.Items.Add("識別行3=" + 識別行3.Text);
			listBox5.Items.Add("識別行4=" + 識別行4.Text);
			listBox5.Items.Add("識別列1=" + 識別列1.Text);
			listBox5.Items.Add("識別列2=" + 識別列2.Text);
			listBox5.Items.Add("識別列3=" + 識別列3.Text);
			listBox5.Items.Add("識別列4=" + 識別列4.Text);
			if (radioButton片面.Checked)
				listBox5.Items.Add("シート設定=片面");
			else
				listBox5.Items.Add("シート設定=両面");
			if (radioButton表.Checked)
				listBox5.Items.Add("シート面=表");
			else
				listBox5.Items.Add("シート面=裏");
			listBox5.Items.Add("表面CFG=" + textBox表CFG.Text);
			listBox5.Items.Add("裏面CFG=" + textBox裏CFG.Text);
			listBox5.Items.Add("横間隔=" + textBox横間隔.Text);
			listBox5.Items.Add("縦間隔=" + textBox縦間隔.Text);
			Application.DoEvents();
			// A MODE line is added for each of the three buttons that is checked.
			if( radioButton3.Checked == true )
			{
				listBox5.Items.Add("MODE=BUBLE");
			}
			if( radioButton2.Checked == true )
			{
				listBox5.Items.Add("MODE=LINE");
			}
			if( radioButton1.Checked == true )
			{
				listBox5.Items.Add("MODE=CHECK");
			}
			Application.DoEvents();

			int j;
			string tmp;
			//タイトルデータ
			int BlockCnt = 1;
			StreamWriter sw2;
			int start = 0;
			// Only title rows whose column 1 is "OMR" make blocks, numbered 1, 2, ... in grid
			// order, so other rows leave no gaps.
			for( i = 0; i < dataGridViewTITLE.Rows.Count; i++ )
			{
				if(dataGridViewTITLE[1,i].Value.ToString() == "OMR")
				{
					if(dataGridViewTITLE[4,i].Value != null)
					{
						// BLOCK values are running indexes shared by all OMR rows, one for each
						// comma-separated item in column 4. Example: "a,b,c" then "x,y" give
						// BLOCK1=0,1,2 and BLOCK2=3,4; Substring drops the last comma.
						String[] Val = dataGridViewTITLE[4,i].Value.ToString().Split(',');
						String SendStr = "";
						for(int j2 = 0;j2 < Val.Length;j2++)
						{
							SendStr += start;
							SendStr += ",";
							start++;
						}
						SendStr = SendStr.Substring(0,SendStr.Length-1);
						listBox5.Items.Add("BLOCK" + BlockCnt + "=" + SendStr);
					}
					else
					{
						listBox5.Items.Add("BLOCK" + BlockCnt + "=");
					}

					int OyaNumber;
					// An empty parent column is treated as parent 0.
					if(dataGridViewTITLE[2,i].Value.ToString() == "")
						OyaNumber = 0;
					else
						OyaNumber = int.Parse(dataGridViewTITLE[2,i].Value.ToString());
					// 親,枠ＩＤから表示枠データを取得
					string Wbuffer = "";
					// DISP holds X,Y,Width,Height of the first frame with this parent number and
					// WakuMode 1 or 2, or stays empty if there is none.
					for( j = 0; j < recIter.Recs.Count; ++j )
					{
						if( recIter.Recs[j].OyaNumber == OyaNumber )
						{
							if( recIter.Recs[j].WakuMode == 1 || recIter.Recs[j].WakuMode == 2 )
							{
								Wbuffer = recIter.Recs[j].Rec.X.ToString();
								Wbuffer += ",";
								Wbuffer += recIter.Recs[j].Rec.Y.ToString();
								Wbuffer += ",";
								Wbuffer += recIter.Recs[j].Rec.Width.ToString();
								Wbuffer += ",";
								Wbuffer += recIter.Recs[j].Rec.Height.ToString();
								break;
							}
						}
					}
					listBox5.Items.Add("DISP" + BlockCnt + "=" + Wbuffer);
					// TITLE is always column 3, a comma, then column 5, with a missing cell
					// written as empty, e.g. TITLE2=Name,.
					if(dataGridViewTITLE[3,i].Value == null)
					{
						if(dataGridViewTITLE[5,i].Value != null)
							listBox5.Items.Add("TITLE" + BlockCnt + "=," + dataGridViewTITLE[5,i].Value.ToString());
						else
							listBox5.Items.Add("TITLE" + BlockCnt + "=,");
					}
					else if(dataGridViewTITLE[5,i].Value != null)
					{
						listBox5.Items.Add("TITLE" + BlockCnt + "=" + dataGridViewTITLE[3,i].Value.ToString() + "," + dataGridViewTITLE[5,i].Value.ToString());
					}
					else
					{
						listBox5.Items.Add("TITLE" + BlockCnt + "=" + dataGridViewTITLE[3,i].Value.ToString() + ",");
					}
					BlockCnt++;
					Application.DoEvents();
				}
			}
			//イメージ補正
			BlockCnt = 1;
			// Each correction row becomes BOXn from columns 1 to 4, numbered from 1 after BlockCnt
			// is reset.
			for (i = 0; i < dataGridViewSeisa.Rows.Count;i++)
			{
				String SendStr = "";
				SendStr = dataGridViewSeisa[1,i].Value.ToString();
				SendStr += ",";
				SendStr += dataGridViewSeisa[2,i].Value.ToString();
				SendStr += ",";
				SendStr += dataGridViewSeisa[3,i].Value.ToString();
				SendStr += ",";
				SendStr += dataGridViewSeisa[4,i].Value.ToString();
				listBox5.Items.Add("BOX" + BlockCnt + "=" + SendStr);
				BlockCnt++;
			}
			//フィールド設定
			sw2 = new StreamWriter(Common.RootPath + "\\FIELD_" + Syubetsu + ".ini",false,System.Text.Encoding.Default);
			// The loop stops one short of Rows.Count, so the last grid row is not written; fields
			// are numbered from 1.
			for( i = 0; i < dataGridViewフィールド.Rows.Count-1; i++ )
			{
				int j2 = i+1;
				// With no value in column 2, only the name is written, followed by two empty
				// fields.
				if(dataGridViewフィールド[2,i].Value == null)
				{
					if(dataGridViewフィールド[0,i].Value == null)
						sw2.WriteLine("フィールド" + j2 + "=,,");
					else
						sw2.WriteLine("フィールド" + j2 + "=" + dataGridViewフィールド[0,i].Value.ToString() + ",,");
					continue;
				}
				else
					sw2.WriteLine("フィールド" + j2 + "=" + dataGridViewフィールド[0,i].Value + "," + dataGridViewフィールド[2,i].Value.ToString() + "," + dataGridViewフィールド[3,i].Value);
			}
			sw2.Close();
			//OMRini
			sw2 = new StreamWriter(Common.RootPath + "\\OMR_" + Syubetsu + ".ini",false,System.Text.Encoding.Default);
			for( i = 0; i < listBox5.Items.Count; i++ )
			{
				sw2.WriteLine(listBox5.Items[i].ToString());
			}
			sw2.Close();

			//CFGoyaファイル
			sw2 = new StreamWriter(labelOMR.Text.Replace(".cfg",".oya"),false,System.Text.Encoding.Default);
			if(radioButton6H.Checked)
				sw2.WriteLine("6H");
			else
				sw2.WriteLine("5H");
			for(i=0; i<recIter.Recs.Count; i++)
			{
				int Mode = recIter.Recs[i].WakuMode;
				if( (Mode == 1) || (Mode == 2) )
				{
					tmp = "";
					tmp += recIter.Recs[i].Rec.X.ToString();
					tmp += ",";
					tmp += recIter.Recs[i].Rec.Y.ToString();
					tmp += ",";
					tmp += recIter.Recs[i].Rec.Width.ToString();
					tmp += ",";
					tmp += recIter.Recs[i].Rec.Height.ToString();
					tmp += ",";
					tmp += recIter.Recs[i].Mark種別;
					tmp += ",";
					tmp += recIter.Recs[i].幅;
					tmp += ",";
					tmp += recIter.Recs[i].高さ;
					sw2.WriteLine(tmp);
				}
			}
			sw2.Close();

			//CFGファイル
			StreamWriter sw;
			// Each OMR grid row becomes one CFG line from columns 2,3,6,7,5,1 in that order.
			// Columns 2 and 3 go through int.Parse, so text that is not a number throws after the
			// earlier files are already written.
			sw = new StreamWriter(labelOMR.Text,false,System.Text.Encoding.Default);
			for( i = 0; i < dataGridViewOMR.Rows.Count; i++ )
			{
				String SendStr= "";
				SendStr += int.Parse(dataGridViewOMR[2,i].Value.ToString());
				SendStr += ",";
				SendStr += int.Parse(dataGridViewOMR[3,i].Value.ToString());
				SendStr += ",";
				SendStr += dataGridViewOMR[6,i].Value.ToString();
				SendStr += ",";
				SendStr += dataGridViewOMR[7,i].Value.ToString();
				SendStr += ",";
				SendStr += dataGridViewOMR[5,i].Value.ToString();
				SendStr += ",";
				SendStr += dataGridViewOMR[1,i].Value.ToString();
				sw.WriteLine(SendStr);
			}
			sw.Close();
		}

		/// <summary>
		/// OCRファイル出力設定
		/// </summary>
		/// <param name="Syubetsu"></param>
		private void OCR_FileSet(System.String Syubetsu)
		{
			// Each OCR grid row n (from 1) gives BLOCKn=n and DISPn from columns 1 to 4. Example:
			// the first row gives BLOCK1=1 and DISP1=x,y,w,h.
			int i;
			int j;
			listBox5.Items.Clear();
			listBox5.Items.Add("[" + comboBoxOMR.Text + "]");
			
			Application.DoEvents();
			for( i = 0; i < dataGridViewOCR.Rows.Count; i++ )
			{
				j = i + 1;
				String SendStr= "";
				SendStr = dataGridViewOCR[1,i].Value.ToString();
				SendStr += ",";
				SendStr += dataGridViewOCR[2,i].Value.ToString();
				SendStr += ",";
				SendStr += dataGridViewOCR[3,i].Value.ToString();
				SendStr += ",";
				SendStr += dataGridViewOCR[4,i].Value.ToString();

				String DispStr = "DISP" + j.ToString();
				String BlockStr = "BLOCK" + j.ToString() + "=";
				BlockStr += j.ToString();	

				listBox5.Items.Add(BlockStr);
				listBox5.Items.Add(DispStr + "=" + SendStr);
			}
			int BlockCnt = 1;
			for( i = 0; i < dataGridViewTITLE.Rows.Count; i++ )
			{
				String SendStr = "";
				// OCR title rows become TITLEn=column3,n,column5, with missing cells left empty.
				// Example: TITLE1=Name,1, when column 5 is empty.
				if(dataGridViewTITLE[1,i].Value.ToString() == "OCR")
				{
					SendStr = "";
					if(dataGridViewTITLE[3,i].Value != null)
						SendStr = dataGridViewTITLE[3,i].Value.ToString() ;
					SendStr += ",";
					SendStr += BlockCnt.ToString();
					SendStr += ",";
					if(dataGridViewTITLE[5,i].Value != null)
						SendStr += dataGridViewTITLE[5,i].Value.ToString();
					listBox5.Items.Add("TITLE" + BlockCnt + "=" + SendStr);
					BlockCnt++;
				}

			}

			Application.DoEvents();
			StreamWriter sw;
			// Overwritten in the default ANSI encoding; unlike OMR_FileSet, no other file is
			// written here.
			sw = new StreamWriter(Common.RootPath + @"\OCR_" + Syubetsu + ".ini", false, System.Text.Encoding.Default);
			for( i = 0; i < listBox5.Items.Count; i++ )
			{
				sw.WriteLine(listBox5.Items[i].ToString());
			}
			sw.Close();
		}

		/// <summary>
		/// 新規ボタン処理
		/// </summary>
		private void button5_Click(object sender, System.EventArgs e)
		{
			// Only in-memory state and the grids are cleared; no saved file is changed.
			recIter.Recs.Clear();
			pictureBox1.Invalidate();	// 再描画
			selData.Clear();
			dataGridViewTITLE.Rows.Clear();
			dataGridViewOCR.Rows.Clear();
			dataGridViewOMR.Rows.Clear();
			dataGridViewSeisa.Rows.Clear();

			// -1 and 1 reset the counters to their no-frame state for the next definition (parent
			// numbers start at 1, as when a sheet is loaded).
			RecCnt = -1;
			OyaNumber = -1;
			SeqOyaNumber = 1;
		}

		/// <summary>
		/// 帳票選択時処理
		/// </summary>
		private void comboBoxOMR_SelectedIndexChanged(object sender, EventArgs e)
		{
			// shinki set to 1 skips one reload through 設定1 and is then reset, so the next
			// selection change reloads as usual.
			if(shinki == 1)
			{
				shinki = 0;
				return;
			}

			// 再設定1
			設定1();
		}
	}
}
