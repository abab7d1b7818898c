using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LorneTor;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.TorteNorGui
{
    /// <summary>
    /// Pairs on the Home tab, a transform sequence's test and the project password, through the
    /// main window's own methods on projects made in a temp folder.
    /// </summary>
    [Collection("TORTALIXLicense")]
    public class PairsAndSettingsTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        readonly string Root = Path.Combine(Path.GetTempPath(), "pairsettings-" + Guid.NewGuid().ToString("N"));

        public PairsAndSettingsTests()
        {
            Directory.CreateDirectory(Root);
        }

        public void Dispose()
        {
            SyncProjectStore.CloseProject();
            Directory.Delete(Root, true);
        }

        static object Call(object Target, string Name, params object[] Args)
        {
            try
            {
                foreach (MethodInfo Method in Target.GetType().GetMethods(Any))
                    if (Method.Name == Name && Method.GetParameters().Length == Args.Length)
                        return Method.Invoke(Target, Args);
                throw new MissingMethodException(Name);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        static object Field(object Target, string Name)
        {
            return Target.GetType().GetField(Name, Any).GetValue(Target);
        }

        MainForm NewMainForm(int PairCount)
        {
            CustomBuild.AddData();
            TORTALIX.Company.TORTALIXLicense.Initialize(new global::TorteNor.DotNetReactor());
            MainForm Frm = new MainForm();
            for (int i = 1; i <= PairCount; i++)
            {
                SyncPair Pair = new SyncPair();
                SyncProjectStore.Project.SyncPairs.Add(Pair);
                Pair.Description = "Pair " + i;
                Pair.LeftSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                Pair.LeftSyncLocation.Path = Directory.CreateDirectory(Path.Combine(Root, "L" + i)).FullName;
                Pair.RightSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                Pair.RightSyncLocation.Path = Directory.CreateDirectory(Path.Combine(Root, "R" + i)).FullName;
            }
            SyncProjectStore.SaveProjectAs(Path.Combine(Root, "p.tortenor"));
            return Frm;
        }

        [Fact]
        public void HomeCopiesMovesAndDisablesTheSelectedPair()
        {
            MainForm Frm = NewMainForm(2);
            try
            {
                SyncPairs Pairs = SyncProjectStore.Project.SyncPairs;
                SyncPair First = Pairs[0];
                SyncPair Second = Pairs[1];
                HomeForm Home = (HomeForm)typeof(MainForm).GetProperty("HomeForm", Any).GetValue(Frm);
                PropertyInfo Selected = typeof(HomeForm).GetProperty("SelectedPair", Any);
                Home.InitDisplay();

                // Copy: a new pair with the same places is added last and selected.
                Selected.SetValue(Home, First);
                Call(Home, "CopySyncPair");
                Assert.Equal(3, Pairs.Count);
                SyncPair Copy = Pairs[2];
                Assert.NotEqual(First.Id, Copy.Id);
                Assert.Equal(First.LeftSyncLocation.Path, Copy.LeftSyncLocation.Path);
                Assert.Equal(First.RightSyncLocation.Path, Copy.RightSyncLocation.Path);
                Assert.Same(Copy, Selected.GetValue(Home));

                // Move top, then down one place, then to the bottom.
                Call(Home, "miMoveTop_Click", Home, EventArgs.Empty);
                Assert.Equal(new[] { Copy, First, Second }, Pairs.ToArray(false));
                Call(Home, "miMoveDown_Click", Home, EventArgs.Empty);
                Assert.Equal(new[] { First, Copy, Second }, Pairs.ToArray(false));
                Selected.SetValue(Home, First);
                Call(Home, "miMoveBottom_Click", Home, EventArgs.Empty);
                Assert.Equal(new[] { Copy, Second, First }, Pairs.ToArray(false));

                // The menu's check follows the selected pair when it opens; clicking it disables.
                Selected.SetValue(Home, Second);
                Call(Home, "cmsMain_Opening", Home, new CancelEventArgs());
                Call(Home, "miPairEnabled_Click", Home, EventArgs.Empty);
                Assert.False(Second.Enabled);
                Assert.True(Copy.Enabled && First.Enabled);
            }
            finally
            {
                Frm.Dispose();
            }
        }

        [Fact]
        public void TransformSequenceTestPassesOnARootedPath()
        {
            // The pair settings' test button runs this on the file the user picks.
            string Sample = Path.Combine(Root, "sample.txt");
            File.WriteAllText(Sample, "hello transforms\n");
            SyncPair Pair = new SyncPair();
            SyncTransform Encrypt = new SyncTransform();
            Encrypt.SyncTransformerClass = typeof(EncryptTransformer);
            ((EncryptTransformer)Encrypt.SyncTransformer).EncryptFileContent = true;
            ((EncryptTransformer)Encrypt.SyncTransformer).Password = "Gr8!Tr4nsf0rm#Key";
            Pair.SyncTransforms.Add(Encrypt);
            SyncTransform Zip = new SyncTransform();
            Zip.SyncTransformerClass = typeof(ZipTransformer);
            Pair.SyncTransforms.Add(Zip);

            string Report;
            Assert.True(Pair.SyncTransforms.Test(Sample, out Report), Report);
            Assert.Contains(Sample + ".ajce.zip", Report);
            Assert.True(Zip.SyncTransformer.Test(Sample, out Report), Report);
        }

        [Fact]
        public void InfectionControlFileSelectorDrawsBothTrees()
        {
            MainForm Frm = NewMainForm(1);
            try
            {
                // Sync Pair Settings > Infection Detection > Add opens the selector without an Explorer.
                SyncPair Pair = SyncProjectStore.Project.SyncPairs[0];
                Directory.CreateDirectory(Path.Combine(Pair.LeftSyncLocation.Path, "sub"));
                File.WriteAllText(Path.Combine(Pair.LeftSyncLocation.Path, "control.doc"), "control");
                using (FileSelectorForm Selector = new FileSelectorForm(Pair))
                {
                    Selector.Show();
                    foreach (string Name in new[] { "vtDirs", "vtFiles" })
                    {
                        Control Tree = (Control)Field(Selector, Name);
                        using (System.Drawing.Bitmap Shot = new System.Drawing.Bitmap(Tree.Width, Tree.Height))
                            Tree.DrawToBitmap(Shot, new System.Drawing.Rectangle(0, 0, Tree.Width, Tree.Height));
                    }
                }
            }
            finally
            {
                Frm.Dispose();
            }
        }

        [Fact]
        public void PasswordSetInProjectSettingsResavesTheProjectEncrypted()
        {
            const string Password = "Pr0ject!Secure#42";
            MainForm Frm = NewMainForm(1);
            try
            {
                string FileName = SyncProjectStore.ProjectFileName;
                Assert.False(EncryptFile.IsEncryptedFile(FileName));

                // Answers the dialogs as a user would: the password on the Security page, OK,
                // then Yes to the question whether to use a password.
                bool Filled = false;
                Timer Answer = new Timer { Interval = 200 };
                Answer.Tick += delegate
                {
                    Form Top = null;
                    foreach (Form Open in Application.OpenForms)
                        if (Open.Visible) Top = Open;
                    if (Top is ProjectSettingsForm && !Filled)
                    {
                        Filled = true;
                        ((Control)Field(Top, "txtPassword")).Text = Password;
                        ((Control)Field(Top, "txtConfirmPassword")).Text = Password;
                        Top.BeginInvoke((Action)(() => Call(Top, "butOk_Click", Top, EventArgs.Empty)));
                    }
                    else if (Top != null && Top.GetType().Name == "PromptForm")
                        Top.DialogResult = DialogResult.Yes;
                };
                Answer.Start();
                try
                {
                    Call(Frm, "ShowProjectSettings");
                }
                finally
                {
                    Answer.Stop();
                }

                Assert.True(EncryptFile.IsEncryptedFile(FileName));
                SyncProjectStore.CloseProject();
                Assert.ThrowsAny<Exception>(() => SyncProjectStore.OpenProject(FileName, "wrong password"));
                Assert.True(SyncProjectStore.OpenProject(FileName, Password));
                Assert.Equal(Password, SyncProjectStore.Project.Password);
                Assert.Single(SyncProjectStore.Project.SyncPairs);
            }
            finally
            {
                Frm.Dispose();
            }
        }

        [Fact]
        public void LogicFormShowsTheStandardPageForAStandardLogic()
        {
            SyncLogicForm Form = new SyncLogicForm();
            try
            {
                SyncLogic Logic = new SyncLogic();
                Logic.LogicType = SyncLogicType.Mirror;
                Form.SyncLogic = Logic;
                Call(Form, "LoadSettings");
                Assert.Same(Field(Form, "pgStandard"), ((TORTALIX.WinControls.AdvancedPages)Field(Form, "pgsMain")).ActivePage);
            }
            finally
            {
                Form.Dispose();
            }
        }

        [Fact]
        public void OptionsDoubleClickChoiceIsStoredAsTheActionItNames()
        {
            HomePairDoubleClick Before = SyncOptionsStore.Options.HomePairDoubleClick;
            SyncOptionsForm Form = new SyncOptionsForm();
            try
            {
                Form.Show();
                ComboBox Choice = (ComboBox)Field(Form, "cmbHomePairDoubleClick");
                // Each text of the Options list and the Home action it runs (HomeForm.vtPairs_ViewItem).
                foreach (var Item in new[] { ("Edit Settings", HomePairDoubleClick.Settings), ("Open Folders", HomePairDoubleClick.Explorer),
                                             ("Compare Folders", HomePairDoubleClick.SyncPlan), ("Synchronise", HomePairDoubleClick.SyncNow) })
                {
                    Choice.SelectedItem = Item.Item1;
                    Call(Form, "SaveOptions");
                    Assert.Equal(Item.Item2, SyncOptionsStore.Options.HomePairDoubleClick);
                    Choice.SelectedIndex = -1;
                    Call(Form, "LoadOptions");
                    Assert.Equal(Item.Item1, Choice.Text);
                }
            }
            finally
            {
                SyncOptionsStore.Options.HomePairDoubleClick = Before;
                Form.Close();
            }
        }
    }
}
