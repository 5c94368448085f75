/*
 * Holds a numbered answer with the user's answer, the correct answer and two scoring strings.
 */
namespace Checkmates.Entity
{
    public class Uans
    {
        public int    Number;        // 回答番号
        public string UserAnswer;    // ユーザー回答
        public string CollectAnswer; // 正解
        public string Scoring;       // 配点
        public string CollectScoring;// 既定配点
    }
}
