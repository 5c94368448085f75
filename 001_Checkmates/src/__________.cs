using System.Windows.Forms;

using GettingStarted;

namespace Checkmates
{
    public partial class 帳票定義処理 : Form
    {
        //親子関係の設定
        public static long OyaNumber = -1;              //親の登録IDを保管する変数
        /// <summary>
        /// Static, so every form instance in the process shares these counters.
        /// </summary>
        public static long SeqOyaNumber = 0;            //親番号を生成するための変数
        /// <summary>
        /// Starts at 20000, separate from the counter above that begins at 0.
        /// </summary>
        public static long SeqPreNumber = 20000;        //親番号を生成するための変数

    }
}
