/*
 * Computes score statistics for the checked rows of a result table and serializes them as JSON.
 * Rows whose ✓ column is true feed the overall and per-subject totals, averages and standard
 * deviations. One PersonalResult is built per exam number, and these get deviation scores,
 * per-subject ranks and groups, then overall ranks. The method returns the filled result, or a new
 * empty OverallResult when serialization fails or any step throws.
 */
using Checkmates.Entity;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Checkmates.Reader.Json;

namespace Checkmates.Output.Scoring
{
	public class OverallResultJson
	{
		/// <summary>
		/// 集計結果Jsonを出力する
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="dataTable"></param>
		public static OverallResult Output(string fileName, DataTable dataTable)
		{
			var overallResult = new OverallResult();
			try
			{
				PersonalResult personalResult = null;

				var filterQuery = dataTable.AsEnumerable().Where(w => w.Field<bool>("✓"));

				var subjectQuery = filterQuery.Select(s => s["受験番号"].ToString()).Distinct(); // 受験番号ごとにする
				overallResult.Total = filterQuery.Sum(s => int.Parse(s["点数"].ToString()));
				// The average is per student, not per row. Total sums every subject score and is
				// divided by the number of distinct exam numbers.
				overallResult.Average = (double)overallResult.Total / subjectQuery.Count();
				var classNameQuery = filterQuery.Select(s => s["教科"].ToString()).Distinct(); // 教科ごとにする

				// 教科ごとに調べる
				foreach (var subject in classNameQuery)
				{
					var setQuery = filterQuery.Where(w => w["教科"].ToString() == subject);
					int total = setQuery.Sum(s => int.Parse(s["点数"].ToString()));
					var average = (double)total / setQuery.Count();
					var standardDeviation1 = 0.0d;
					foreach (DataRow row1 in setQuery)
					{
						standardDeviation1 += Math.Pow(double.Parse(row1["点数"].ToString()) - average, 2);  // (X - X')の二乗
					}
					// Dividing by the count rather than by count minus one gives the population
					// standard deviation.
					standardDeviation1 /= setQuery.Count(); // ばらつきの平均
					standardDeviation1 = Math.Sqrt(standardDeviation1); // 標準偏差

					// 教科ごとの統計
					overallResult.Subjects[subject] = new SubjectUnit()
					{
						Total = total,
						Average = average,
						MaxScore = setQuery.Max(s => int.Parse(s["点数"].ToString())),
						MinScore = setQuery.Min(s => int.Parse(s["点数"].ToString())),
						StandardDeviation = standardDeviation1,
					};
				}

				// 受験番号ごとに個人結果を作成する
				foreach (var code in subjectQuery)
				{
					personalResult = null;
					// The first matching row supplies the identity fields. Each row adds its score
					// to Total and is stored under its subject.
					foreach (var row in filterQuery.Where(w => w["受験番号"].ToString() == code))
					{
						// データを使用していなければ作成する
						if (personalResult == null)
						{
							personalResult = new PersonalResult()
							{
								Grade = "",
								Clazz = "",
								ID = row["受験番号"].ToString(),
								Code = row["コード"].ToString(),
								MainName = row["氏名"].ToString(),
								SubName = row["しめい"].ToString()
							};
						}

						// データを登録する
						var score = int.Parse(row["点数"].ToString());
						personalResult.Total += score;
						personalResult.Subjects[row["教科"].ToString()] = new SubjectResult()
						{
							UansFile = row["UansFile"].ToString(),
							Score = score
						};
					}
					overallResult.Personals.Add(personalResult);
				}

				// 得点最大値、最低値を調べる
				overallResult.MaxScore = overallResult.Personals.Max(m => m.Total);
				overallResult.MinScore = overallResult.Personals.Min(m => m.Total);

				// 偏差値、標準偏差、順位を算出
				overallResult.StandardDeviation = 0;
				foreach (var personal in overallResult.Personals)
				{
					var X = personal.Total - overallResult.Average;
					overallResult.StandardDeviation += Math.Pow(X, 2);
				}
				overallResult.StandardDeviation /= overallResult.Personals.Count(); // ばらつきの平均
				overallResult.StandardDeviation = Math.Sqrt(overallResult.StandardDeviation); // 標準偏差

				foreach (var personal in overallResult.Personals)
				{
					// Deviation scores center on 50, with 10 points per standard deviation. With
					// an average of 60 and a deviation of 10, a total of 75 gives 65.
					personal.Deviation = (overallResult.StandardDeviation == 0) ? 50 : ((personal.Total - overallResult.Average) / overallResult.StandardDeviation * 10 + 50);
				}

				// 得点順にランクを付ける
				// 科目ごとに得点でランクを順に付ける
				foreach (var subject in classNameQuery)
				{
					var query = filterQuery.Where(w => w["教科"].ToString() == subject).OrderByDescending(o => int.Parse(o["点数"].ToString())); // 各教科ごとの順位に出力する

					overallResult.Subjects[subject].NumberOfEexaminees = query.Count(); // 教科実数
					// The first group also takes the remainder. For example, 10 examinees and 3
					// group names give groups of 4, then 3 and 3.
					var number = query.Count() / overallResult.GroupNameList.Length + (query.Count() % overallResult.GroupNameList.Length); // グループ分けに使用する
					int countGroup = 0, rank = 0, score = -1;
					foreach (var row in query)
					{
						personalResult = overallResult.Personals.Where(w => w.ID == row["受験番号"].ToString()).FirstOrDefault();
						SubjectResult subjectResult;
						if (personalResult == null) continue;
						if (personalResult.Subjects.TryGetValue(subject, out subjectResult))
						{
							// スコア値を使って順位を同率対応で算出
							if (score != subjectResult.Score)
							{
								// Rank rises only when the score changes, so scores 90, 90, 80 get
								// ranks 1, 1, 2.
								score = subjectResult.Score;
								rank++;
							}
							subjectResult.Rank = rank;
							subjectResult.Group = overallResult.GroupNameList[countGroup];

							// When the current group's quota runs out, the quota resets to
							// examinees divided by groups and the next group name is used.
							if (--number <= 0)
							{
								number = query.Count() / overallResult.GroupNameList.Length; // 以降は受験者数/グループ数で区切る
								++countGroup;
							}
						}
					}
				}

				// 得点順にランクをつける
				// 全学年を点数順で並び換える
				overallResult.Personals.Sort(new Comparison<PersonalResult>((a, b) =>
				{
					// Equal totals fall back to comparing IDs, so Personals ends up ordered by
					// total descending, then by ID ascending.
					if (b.Total == a.Total)
					{
						int result = string.Compare(a.ID, b.ID);
						if (result > 0)
						{
							return 1;
						}
						else if (result < 0)
						{
							return -1;
						}
						return 0;
					}
					return b.Total - a.Total;
				}));

				// 得点順にランクを付ける
				// 全体において得点でランクを順に付ける
				int score1 = -1, rank1 = 0;
				foreach (var personal in overallResult.Personals)
				{
					// Uses the same tie-sharing rank as per subject, now over the sorted totals,
					// so 90, 90, 80 rank 1, 1, 2.
					if (personal.Total != score1)
					{
						score1 = personal.Total;
						personal.Rank = ++rank1;
					}
					else
					{
						personal.Rank = rank1;
					}
				}

				// 結果を出力
				if (!Utility.Serialize(fileName, overallResult))
				{
					// A failed serialization discards the computed figures and returns an empty
					// result.
					return new OverallResult();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return new OverallResult();
			}
			return overallResult;
		}
	}
}
