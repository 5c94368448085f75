/*
 * Opens the image capture threshold form from a MainMenu over a temp root whose system.ini holds
 * SHIKII=3 and DIFFSHIKII=3. The tests then check how the form's text boxes, track bars and
 * buttons pass values between the form, the statics Common.閾値 and Common.差分閾値, and the ini. Key
 * calls TextBox.OnKeyPress directly to find out whether the form's key handler refuses a
 * character.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Checkmates;
using Xunit;

namespace Checkmates.Tests
{
    // 設定 > 画像取り込み閾値 (ImageCaptureThreshold), opened from the main menu.
    public class ThresholdTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        private readonly string root;
        private readonly MainMenu menu;

        public ThresholdTests()
        {
            root = Path.Combine(Path.GetTempPath(), "thr_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(root, "system.ini"),
                "[1と認識する閾値]\r\nSHIKII=3\r\n\r\n[差]\r\nDIFFSHIKII=3\r\n", Sjis);
            Common.RootPath = root;
            // Other tests change these statics, and every test here expects to begin at 3.
            Common.閾値 = 3;
            Common.差分閾値 = 3;
            // The window is never shown; the menu click runs its handler all the same.
            menu = new MainMenu();
        }

        public void Dispose()
        {
            menu.Dispose();
            Directory.Delete(root, true);
        }

        private static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        private ImageCaptureThreshold Open()
        {
            Get<ToolStripMenuItem>(menu, "画像取り込み閾値ToolStripMenuItem").PerformClick();
            Application.DoEvents();
            // The menu holds the form it opened in this field, so the test reaches the same
            // instance that the click created.
            return Get<ImageCaptureThreshold>(menu, "_imageCaptureThreshold");
        }

        private string Ini(string key) =>
            File.ReadAllLines(Path.Combine(root, "system.ini"), Sjis).Single(l => l.StartsWith(key + "=")).Substring(key.Length + 1);

        // Types one key into the text box as the keyboard would; true when the box refused it.
        private static bool Key(TextBox box, char c)
        {
            var e = new KeyPressEventArgs(c);
            // OnKeyPress is protected and raises KeyPress, so the form's handler runs and sets
            // Handled when it refuses a key.
            typeof(TextBox).GetMethod("OnKeyPress", Any).Invoke(box, new object[] { e });
            return e.Handled;
        }

        [Fact]
        public void Register_SavesBothValues_FromTextAndTrackBar()
        {
            var f = Open();
            var txt = Get<TextBox>(f, "txtShikii");
            Assert.Equal("3", txt.Text);

            txt.Text = "7";
            // Enter commits the typed text to the track bar.
            Key(txt, '\r');
            Assert.Equal(7, Get<TrackBar>(f, "tkbShikii").Value);
            Get<TrackBar>(f, "tkbDefShikii").Value = 5;
            // Moving the track bar writes its value back into the text box.
            Assert.Equal("5", Get<TextBox>(f, "txtDefShikii").Text);

            Get<Button>(f, "btnRegist").PerformClick();
            Assert.Equal(7, Common.閾値);
            Assert.Equal(5, Common.差分閾値);
            Assert.Equal("7", Ini("SHIKII"));
            Assert.Equal("5", Ini("DIFFSHIKII"));

            // Cancel closes the form but keeps what Register already saved.
            Get<Button>(f, "btnCancel").PerformClick();
            Assert.True(f.IsDisposed);
            Assert.Equal("7", Ini("SHIKII"));
        }

        [Fact]
        public void Cancel_KeepsOldValues_AndMenuOpensAgain()
        {
            var f = Open();
            Get<TrackBar>(f, "tkbShikii").Value = 9;
            Get<TrackBar>(f, "tkbDefShikii").Value = 9;
            Get<Button>(f, "btnCancel").PerformClick();

            Assert.Equal(3, Common.閾値);
            Assert.Equal(3, Common.差分閾値);
            Assert.Equal("3", Ini("SHIKII"));
            Assert.Equal("3", Ini("DIFFSHIKII"));

            var again = Open();
            Assert.NotNull(again);
            // Cancel disposed the old form, so the menu creates a new one.
            Assert.NotSame(f, again);
            Assert.Equal("3", Get<TextBox>(again, "txtShikii").Text);
            again.Close();
        }

        [Fact]
        public void TextBox_RefusesNonDigits_EnterCommitsClamped()
        {
            var f = Open();
            var txt = Get<TextBox>(f, "txtDefShikii");
            var tkb = Get<TrackBar>(f, "tkbDefShikii");

            Assert.True(Key(txt, 'a'));
            // A full-width digit is refused just like a letter, while backspace is let through.
            Assert.True(Key(txt, '５'));
            Assert.False(Key(txt, '8'));
            Assert.False(Key(txt, '\b'));

            txt.Text = "20";
            Assert.False(Key(txt, '\r'));
            // 20 lies above the bar's range, so both the bar and the text become 15.
            Assert.Equal(15, tkb.Value);
            Assert.Equal("15", txt.Text);

            txt.Text = "";
            Key(txt, '\r');
            // Enter on empty text puts back the last committed value.
            Assert.Equal("15", txt.Text);
            f.Close();
        }
    }
}
