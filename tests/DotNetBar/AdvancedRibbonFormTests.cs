using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TORTALIX.DotNetBar;
using TORTALIX.General;
using TORTALIX.WinControls;
using Xunit;

namespace TorteNor.Tests.DotNetBar
{
    /// <summary>
    /// The ribbon windows (main, diff and archive window) keep their place, drop clicks while the
    /// program is busy, and report progress out of 100.
    /// </summary>
    public class AdvancedRibbonFormTests
    {
        private class PlaceRibbonForm : AdvancedRibbonForm
        {
            public AdvancedButtonX Button = new AdvancedButtonX();

            public PlaceRibbonForm(FormSaveType SaveType)
            {
                SaveForm = SaveType;
                StartPosition = FormStartPosition.Manual;
                Location = new Point(10, 10);
                ClientSize = new Size(200, 150);
                Controls.Add(Button);
            }
        }

        [Fact]
        public void ClosedRibbonFormsPlaceIsRestoredByTheNextInstance()
        {
            FormStorage.FormsSettingsStore.Settings.Forms.Clear();

            using (PlaceRibbonForm First = new PlaceRibbonForm(FormSaveType.SizeAndPosition))
            {
                First.Show();
                First.Bounds = new Rectangle(120, 90, 330, 260);
                First.Close();
            }

            using (PlaceRibbonForm Second = new PlaceRibbonForm(FormSaveType.SizeAndPosition))
            {
                Second.Show();
                Assert.Equal(new Rectangle(120, 90, 330, 260), Second.Bounds);
                Second.Close();
            }

            // A form saving only its size keeps its own position.
            using (PlaceRibbonForm SizeOnly = new PlaceRibbonForm(FormSaveType.Size))
            {
                SizeOnly.Show();
                Assert.Equal(new Rectangle(10, 10, 330, 260), SizeOnly.Bounds);
                SizeOnly.Close();
            }
        }

        private class OtherForm : AdvancedForm
        {
        }

        [Fact]
        public void CloseAllOtherFormsClosesTheFormOpenedBeforeIt()
        {
            using (OtherForm First = new OtherForm())
            using (PlaceRibbonForm Form = new PlaceRibbonForm(FormSaveType.None))
            {
                First.Show();
                Form.Show();
                Assert.True(Form.CloseAllOtherForms(typeof(OtherForm)));
                Assert.True(First.IsDisposed);
                Form.Close();
            }
        }

        [Fact]
        public void ShortcutKeysReachTheFormsMenu()
        {
            using (PlaceRibbonForm Form = new PlaceRibbonForm(FormSaveType.None))
            {
                bool Clicked = false;
                MenuStrip Menu = new MenuStrip();
                ToolStripMenuItem File = new ToolStripMenuItem("File");
                ToolStripMenuItem Open = new ToolStripMenuItem("Open");
                Open.ShortcutKeys = Keys.Control | Keys.O;
                Open.Click += delegate { Clicked = true; };
                File.DropDownItems.Add(Open);
                Menu.Items.Add(File);
                Form.Controls.Add(Menu);
                Form.MainMenuStrip = Menu;
                Form.Show();

                // Ctrl+O as the form's command key processing receives it.
                object[] Args = { Message.Create(Form.Handle, 0x100, (IntPtr)(int)Keys.O, IntPtr.Zero), Keys.Control | Keys.O };
                typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, Args);
                Assert.True(Clicked);
                Form.Close();
            }
        }

        [Fact]
        public void ButtonClicksAreDroppedWhileBusy()
        {
            using (PlaceRibbonForm Form = new PlaceRibbonForm(FormSaveType.None))
            {
                int Clicks = 0;
                Form.Button.Click += delegate { Clicks++; };
                Form.Show();

                AppStatus.BusyOn();
                try
                {
                    Form.Button.PerformClick();
                }
                finally
                {
                    AppStatus.BusyOff();
                }
                Assert.Equal(0, Clicks);

                Form.Button.PerformClick();
                Assert.Equal(1, Clicks);
                Form.Close();
            }
        }

        [Fact]
        public void ProgressPercentageStaysWithinZeroToHundred()
        {
            using (PlaceRibbonForm Form = new PlaceRibbonForm(FormSaveType.None))
            {
                Form.ShowProgressBar = true;
                Form.ProgressPercentage = 150;
                Assert.Equal(100, Form.ProgressPercentage);
                Form.ProgressPercentage = -5;
                Assert.Equal(0, Form.ProgressPercentage);
            }
        }
    }
}
