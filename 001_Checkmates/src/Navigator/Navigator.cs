using System.Windows.Forms;

namespace Checkmates.Navigator
{
    /// <summary>
    /// ナビゲーター(試験・クラス・教科の一覧)
    /// </summary>
    public partial class Navigator : Form
    {
        public Navigator()
        {
            Text = "ナビゲーター";
        }
    }
}
