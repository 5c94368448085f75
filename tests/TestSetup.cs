using System.Drawing;
using System.Windows.Forms;

namespace Checkmates.Tests
{
    /// <summary>
    /// Under Mono the window system (GTK2 colours, libgdiplus with the system libjpeg) must be loaded
    /// before OpenCV, which then gets its own jpeg functions, as MainMenu's constructor does in the
    /// program. Test classes run in no fixed order, so the test assembly does it once at load.
    /// </summary>
    internal static class TestSetup
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize()
        {
            using (new Control()) { }
            using (new Bitmap(1, 1)) { }
            ImageRead.PreloadOpenCv();
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
