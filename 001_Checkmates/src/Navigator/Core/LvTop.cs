using System.Windows.Forms;
using Checkmates.Navigator.Base;

namespace Checkmates.Navigator.Core;

/// <summary>
/// This layer takes any Control rather than a Form. It is used as the sync target for watcher
/// events.
/// </summary>
internal class LvTop : Layer
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="root">起点</param>
    /// <param name="obj">コントロール</param>
    protected internal LvTop(string root, Control obj) : base(root, obj)
    {
    }
}
