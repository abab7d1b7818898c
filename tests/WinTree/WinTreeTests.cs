using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infralution.Controls.VirtualTree;
using TORTALIX.General;
using TORTALIX.WinTree;
using Xunit;

namespace TorteNor.Tests.WinTree
{
    /// <summary>
    /// How the folder picker and AdvancedVirtualTree map a folder tree and a selection to rows.
    /// These create controls, so they run under xvfb-run.
    /// </summary>
    public class WinTreeTests : IDisposable
    {
        private readonly string _Root;

        public WinTreeTests()
        {
            _Root = Path.Combine(Path.GetTempPath(), "wintree-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(_Root, "Alpha", "One"));
            Directory.CreateDirectory(Path.Combine(_Root, "Alpha", "Two"));
            Directory.CreateDirectory(Path.Combine(_Root, "Beta"));
            Directory.CreateDirectory(Path.Combine(_Root, "Gamma"));
            File.WriteAllText(Path.Combine(_Root, "Alpha", "readme.txt"), "not a folder");
        }

        public void Dispose()
        {
            Directory.Delete(_Root, true);
        }

        private static List<string> Names(IEnumerable Items)
        {
            return Items.Cast<FileSystemTree>().Select(t => t.Value.Item.FileName).ToList();
        }

        [Fact]
        public void FolderPickerShowsFoldersAsRowsReadsOnExpandAndPicksByTyping()
        {
            FileSystemWindows FileSystem = new FileSystemWindows();
            FileSystem.RootDirectory = _Root;
            using (GFSDirSelectForm Form = new GFSDirSelectForm(FileSystem))
            {
                AdvancedVirtualTree Tree = (AdvancedVirtualTree)typeof(GFSDirSelectForm)
                    .GetField("vtDirs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

                // The root folder is the first row and starts selected; its sub folders follow
                // sorted, files are no rows.
                List<string> Rows = Names(Tree.VisibleItems(false));
                Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, Rows.Skip(1));
                Assert.Same(Tree.RootItem, Tree.SelectedItem);

                // Expanding a folder's row reads its sub folders into rows below it.
                FileSystemTree Alpha = Tree.VisibleItems(false).Cast<FileSystemTree>().Single(t => t.Value.Item.FileName == "Alpha");
                Tree.FindRow(Alpha).Expanded = true;
                Assert.Equal(new[] { "Alpha", "One", "Two", "Beta", "Gamma" }, Names(Tree.VisibleItems(false)).Skip(1));

                // A typed letter finds the next shown folder after the focused one starting with it.
                Tree.SelectedItem = Alpha;
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Tree, new object[] { new KeyPressEventArgs('t') });
                Assert.Equal("Two", ((FileSystemTree)Tree.SelectedItem).Value.Item.FileName);
                Assert.EndsWith("Two", Form.DirPath);
            }
        }

        [Fact]
        public void FolderPickerGoingIntoACollapsedFolderDropsItsPlaceholder()
        {
            FileSystemWindows FileSystem = new FileSystemWindows();
            FileSystem.RootDirectory = _Root;
            using (GFSDirSelectForm Form = new GFSDirSelectForm(FileSystem))
            {
                AdvancedVirtualTree Tree = (AdvancedVirtualTree)typeof(GFSDirSelectForm)
                    .GetField("vtDirs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
                FileSystemTree Alpha = Tree.VisibleItems(false).Cast<FileSystemTree>().Single(t => t.Value.Item.FileName == "Alpha");

                // A collapsed row gets a placeholder for its expand marker; going to a folder
                // inside reads the folder in place of it.
                Alpha.GetChildren(false, true);
                Form.DirPath = Path.Combine(_Root, "Alpha", "Two");
                Assert.Equal(new[] { "One", "Two" }, Names(Alpha.Children));
            }
        }

        [Fact]
        public void FolderPickerSearchFromTheRootEndsWithoutAMatch()
        {
            FileSystemWindows FileSystem = new FileSystemWindows();
            FileSystem.RootDirectory = _Root;
            using (GFSDirSelectForm Form = new GFSDirSelectForm(FileSystem))
            {
                AdvancedVirtualTree Tree = (AdvancedVirtualTree)typeof(GFSDirSelectForm)
                    .GetField("vtDirs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
                MethodInfo KeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);

                // "zz" typed quickly on the root row matches no folder, so the search must end
                // and leave the root selected.
                Thread Typing = new Thread(() =>
                {
                    KeyPress.Invoke(Tree, new object[] { new KeyPressEventArgs('z') });
                    KeyPress.Invoke(Tree, new object[] { new KeyPressEventArgs('z') });
                });
                Typing.IsBackground = true;
                Typing.Start();
                Assert.True(Typing.Join(5000));
                Assert.Same(Tree.RootItem, Tree.SelectedItem);
            }
        }

        [Fact]
        public void ReadingTheFolderBoxCreatesNoFolder()
        {
            FileSystemWindows FileSystem = new FileSystemWindows();
            FileSystem.RootDirectory = _Root;
            string NewFolder = Path.Combine(_Root, "New");
            // Answers Yes to a create-folder question, as a user would.
            System.Windows.Forms.Timer Answer = new System.Windows.Forms.Timer { Interval = 200 };
            Answer.Tick += delegate
            {
                foreach (Form Open in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "PromptForm").ToArray())
                    Open.DialogResult = DialogResult.Yes;
            };
            Answer.Start();
            try
            {
                using (GFSDirEdit Edit = new GFSDirEdit())
                {
                    Edit.FileSystem = FileSystem;
                    Edit.Text = NewFolder;
                    Assert.Equal(NewFolder, Edit.DirectoryName);
                    Assert.False(Directory.Exists(NewFolder));
                }
            }
            finally
            {
                Answer.Stop();
            }
        }

        [Fact]
        public void SelectedItemsComeInDisplayOrderWithoutRootOrChildrenOnRequest()
        {
            Node Root = new Node(null, "root");
            Node A = new Node(Root, "A");
            Node A1 = new Node(A, "A1");
            Node B = new Node(Root, "B");
            using (AdvancedVirtualTree Tree = new AdvancedVirtualTree())
            {
                Tree.Columns.Add(new Column());
                Tree.GetChildren += (s, e) => e.Children = ((Node)e.Row.Item).Children;
                Tree.GetParent += (s, e) => e.Parent = ((Node)e.Item).Parent;
                Tree.DataSource = Root;
                Tree.RootRow.ExpandChildren(true);

                // Selected in another order than shown.
                Tree.SelectedItems = new List<Node> { B, A1, Root, A };

                Assert.Equal(new object[] { Root, A, A1, B }, Tree.GetSelectedItemsInOrder());
                Assert.Equal(new object[] { A, A1, B }, Tree.GetSelectedItemsInOrder(false));
                Assert.Equal(new object[] { A, B }, Tree.GetSelectedItemsInOrder(false, false));
            }
        }

        private class Node
        {
            public readonly Node Parent;
            public readonly List<Node> Children = new List<Node>();

            public Node(Node Parent, string Name)
            {
                this.Parent = Parent;
                if (Parent != null)
                    Parent.Children.Add(this);
            }
        }
    }
}
