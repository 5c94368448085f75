/*
 * Builds one respondent's grade, class, ID and type code from answer-definition lines and their
 * matching OMR readings, then looks up the respondent's names by ID. GetPersonalInfo clears every
 * field first. It then walks the answer lines and the OMR list together by index, appending each
 * reading to the field that the line's category names. A malformed line shows a warning box and
 * returns false, leaving the fields partly filled.
 */
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;
using Checkmates.Entity;

namespace Checkmates.Reader.Composite
{
    public class PersonalIDInfo
    {
        /// <summary>
        /// 学年
        /// </summary>
        public string Grade = "";
        /// <summary>
        /// クラス 
        /// </summary>
        public string Class = "";
        /// <summary>
        /// ID
        /// </summary>
        public string Id = "";
        /// <summary>
        /// 種別
        /// </summary>
        public string Code = "";

        /// <summary>
        /// 名前（メイン）
        /// </summary>
        public string MainName = "";
        /// <summary>
        /// 名前（サブ）
        /// </summary>
        public string SubName = "";

        /// <summary>
        /// 個人情報を初期化する
        /// </summary>
        public void Clear()
        {
            Grade = "";
            Class = "";
            Id = "";
            Code = "";
            MainName = "";
            SubName = "";
        }

        /// <summary>
        /// ansファイルから個人情報を取得する
        /// </summary>
        /// <param name="answerList">解答情報</param>
        /// <param name="omrAnswerList">OMRの読み込みデータ</param>
        /// <param name="idNameMap">IDから名前を求める情報</param>
        /// <returns>成功：true</returns>
        public bool GetPersonalInfo(string[] answerList, ArrayList omrAnswerList, Dictionary<string, IdName> idNameMap)
        {
            Clear();
            // A null answerList runs the loop zero times, so only the name lookup on an empty Id
            // follows.
            for (int i = 0; i < (answerList?.Length ?? 0); i++)
            {
                var cs = answerList[i].Split('=');
                if (cs == null || cs.Length != 2 || cs[1] == "")
                {
                    MessageBox.Show($"ansファイルのフォーマットが合っていません。\n処理を継続できません。",
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // Only the leading lines whose value starts with '*' describe personal-info
                // columns; the first unmarked line ends the scan.
                if (cs[1][0] != '*')
                    break;

                cs = cs[1].Split(',');
                if(cs.Length < 4)
                {
                    MessageBox.Show($"ansファイルのCSVデータの数が想定外です。\n処理を継続できません。",
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                switch (cs[3])
                {
                    case "対象外(学年)":
                        // Readings are concatenated in line order, so two 番号 columns read as "2"
                        // and "3" give Id "23". A null reading adds nothing. omrAnswerList needs
                        // an entry at every index reached here.
                        Grade += omrAnswerList[i]?.ToString();
                        break;
                    case "対象外(クラス・所属)":
                        Class += omrAnswerList[i]?.ToString();
                        break;
                    case "対象外(番号)":
                        Id += omrAnswerList[i]?.ToString();
                        break;
                    case "対象外(コード・種別)":
                        Code += omrAnswerList[i]?.ToString();
                        break;
                    case "対象外(無視)":
                        break;
                    default:
                        MessageBox.Show($"ansファイルに規定外のデータ{cs[3]}を要求されました。\n処理を継続できません。",
                            "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                }
            }

            // idNameMap must not be null. An Id with no entry leaves both names empty but still
            // returns true.
            if (idNameMap.TryGetValue(Id, out IdName idName))
            {
                MainName = idName.MainName;
                SubName = idName.SubName;
            }
            return true;
        }
    }
}
