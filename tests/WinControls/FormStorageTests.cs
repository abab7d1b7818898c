using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TORTALIX.WinControls;
using Xunit;

namespace TorteNor.Tests.WinControls
{
    /// <summary>
    /// Forms that ask for it reopen where and as large as they were closed.
    /// </summary>
    public class FormStorageTests
    {
        private class PlaceForm : AdvancedForm
        {
            public PlaceForm(FormSaveType SaveType)
            {
                SaveForm = SaveType;
                StartPosition = FormStartPosition.Manual;
                Location = new Point(10, 10);
                ClientSize = new Size(200, 150);
            }
        }

        [Fact]
        public void ClosedFormsPlaceIsRestoredByTheNextInstance()
        {
            FormStorage.FormsSettingsStore.Settings.Forms.Clear();

            using (PlaceForm First = new PlaceForm(FormSaveType.SizeAndPosition))
            {
                First.Show();
                First.Bounds = new Rectangle(120, 90, 330, 260);
                First.Close();
            }

            FormInfo Saved = FormStorage.GetFormSaveInfo(new PlaceForm(FormSaveType.None), false);
            Assert.NotNull(Saved);
            Assert.Equal(new[] { 120, 90, 330, 260 }, new[] { Saved.Dimensions.Left, Saved.Dimensions.Top, Saved.Dimensions.Width, Saved.Dimensions.Height });

            using (PlaceForm Second = new PlaceForm(FormSaveType.SizeAndPosition))
            {
                Second.Show();
                Assert.Equal(new Rectangle(120, 90, 330, 260), Second.Bounds);
                Second.Close();
            }

            // A form saving only its size keeps its own position.
            using (PlaceForm SizeOnly = new PlaceForm(FormSaveType.Size))
            {
                SizeOnly.Show();
                Assert.Equal(new Rectangle(10, 10, 330, 260), SizeOnly.Bounds);
                SizeOnly.Close();
            }
        }

        [Fact]
        public void ShortcutKeysReachTheFormsMenu()
        {
            using (PlaceForm Form = new PlaceForm(FormSaveType.None))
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
        public void CloseAllOtherFormsClosesTheFormOpenedBeforeIt()
        {
            using (PlaceForm First = new PlaceForm(FormSaveType.None))
            using (PlaceForm Last = new PlaceForm(FormSaveType.None))
            {
                First.Show();
                Last.Show();
                Assert.True(Last.CloseAllOtherForms());
                Assert.True(First.IsDisposed);
                Last.Close();
            }
        }
    }
}
