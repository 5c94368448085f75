using System.Windows.Forms;
using Checkmates.Navigator.Base;

namespace Checkmates.Navigator.Core;

/// <summary>
/// Adds nothing to Layer. Listing and watching come from the base constructor.
/// </summary>
internal class LvMiddle : Layer
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="root">起点</param>
    /// <param name="frm">オブジェクト</param>
    protected internal LvMiddle(string root, Form frm) : base(root, frm)
    {
    }
}
