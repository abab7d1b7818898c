using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LorneTor;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.TorteNorGui
{
    /// <summary>
    /// Rules of the main window's pair screens that live in the forms themselves (run under Xvfb).
    /// </summary>
    [Collection("TORTALIXLicense")]
    public class MainWindowTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static object Field(object Target, string Name)
        {
            return Target.GetType().GetField(Name, Any).GetValue(Target);
        }

        [Fact]
        public void QuickFoldersRecentFolders_SurviveSavingAndLoadingTheOptions()
        {
            CustomBuild.AddData();
            TORTALIX.Company.TORTALIXLicense.Initialize(new global::TorteNor.DotNetReactor());
            string Dir = Path.Combine(Path.GetTempPath(), "quickfolders-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            string TypeName = FileSystems.GetFileSystemTypeInfo(typeof(FileSystemWindows)).TypeName;
            Dictionary<string, string> Before = SyncOptionsStore.Options.GetSettingsForFileSystem(TypeName);
            try
            {
                using (QuickFoldersForm Form = new QuickFoldersForm(new SyncProject(), true, string.Empty, string.Empty))
                {
                    typeof(QuickFoldersForm).GetMethod("AddRecentDir", Any).Invoke(Form, new object[] { Dir });
                }

                string FileName = Path.Combine(Dir, "Settings.xml");
                SettingsStore<SyncOptions> Saved = new SettingsStore<SyncOptions>(FileName);
                Saved.Settings = SyncOptionsStore.Options;
                Saved.Save();
                SettingsStore<SyncOptions> Loaded = new SettingsStore<SyncOptions>(FileName);
                Loaded.Load();

                Assert.Contains(Dir, Loaded.Settings.GetSettingsForFileSystem(TypeName).Values);
            }
            finally
            {
                SyncOptionsStore.Options.SetSettingsForFileSystem(TypeName, Before);
                Directory.Delete(Dir, true);
            }
        }

        [Fact]
        public void PatternTester_TellsFilesMatchingThePatternsFromOthers()
        {
            using (PatternTesterForm Form = new PatternTesterForm())
            {
                Form.Patterns = "*.txt";
                TextBox TestPath = (TextBox)Field(Form, "txtTestPath");
                MethodInfo Test = typeof(PatternTesterForm).GetMethod("butTest_Click", Any);
                Control Result = (Control)Field(Form, "labResult");

                TestPath.Text = "/data/notes.txt";
                Test.Invoke(Form, new object[] { null, EventArgs.Empty });
                Assert.Equal("Match", Result.Text);

                TestPath.Text = "/data/notes.doc";
                Test.Invoke(Form, new object[] { null, EventArgs.Empty });
                Assert.Equal("No match", Result.Text);
            }
        }
    }
}
