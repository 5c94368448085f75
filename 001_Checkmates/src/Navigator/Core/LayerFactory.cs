/*
 * Two thin Base.Layer subclasses pass a root path and either a Control (Lv1) or a Form (Lv2)
 * straight to the base constructor.
 */
using System.Windows.Forms;

namespace Checkmates.Navigator.Core
{
    //***Legacy Impl.***
    internal class Lv1 : Base.Layer
    {
        protected internal Lv1(string root, Control obj) : base(root, obj) {}
    }

    internal class Lv2 : Base.Layer
    {
        protected internal Lv2(string root, Form frm) : base(root, frm) { }
    }
}
