using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorneTor;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.TorteNorGui
{
    /// <summary>
    /// Edits of a plan made by the sync engine on temp folders, through the Sync Plan screen's own
    /// methods on the selected rows; also the screen's views, searches and a cancelled run.
    /// </summary>
    [Collection("TORTALIXLicense")]
    public class PlanEditTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static object Call(object Target, string Name, params object[] Args)
        {
            try
            {
                return Target.GetType().GetMethod(Name, Any).Invoke(Target, Args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        static object Direction(string Name)
        {
            return Enum.Parse(typeof(SyncPlanForm).Assembly.GetType("TorteNor.SyncPlanForm+ChangeDirectionType"), Name);
        }

        static SyncTree Find(SyncTree Tree, string Name)
        {
            foreach (SyncTree Child in Tree.Children)
            {
                if (Child.Value.Item.GetFileName(Side.Left) == Name)
                    return Child;
            }
            return null;
        }

        /// <summary>
        /// Makes a pair on two temp folders (Files fills them), builds its plan and hands the plan
        /// to the Sync Plan screen as the program does: the plan, then its pair in the combo.
        /// </summary>
        static void WithPlan(Action<string, string> Files, Action<SyncPlanForm, SyncPair, SyncTree, Infralution.Controls.VirtualTree.VirtualTree> Edit)
        {
            string Root = Path.Combine(Path.GetTempPath(), "planedit-" + Guid.NewGuid().ToString("N"));
            string Left = Path.Combine(Root, "L");
            string Right = Path.Combine(Root, "R");
            Directory.CreateDirectory(Left);
            Directory.CreateDirectory(Right);
            try
            {
                Files(Left, Right);

                CustomBuild.AddData();
                TORTALIX.Company.TORTALIXLicense.Initialize(new global::TorteNor.DotNetReactor());
                MainForm Frm = new MainForm();
                try
                {
                    SyncPair Pair = new SyncPair();
                    SyncProjectStore.Project.SyncPairs.Add(Pair);
                    Pair.LeftSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                    Pair.LeftSyncLocation.Path = Left;
                    Pair.RightSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                    Pair.RightSyncLocation.Path = Right;
                    SyncProjectStore.SaveProjectAs(Path.Combine(Root, "plan.tortenor"));
                    Pair.CheckStatus();

                    SyncPlan Plan = new SyncPlanCreator(SyncOptionsStore.Options, SyncProjectStore.Project, new SyncPair[] { Pair }).Create();
                    SyncPlanForm Form = (SyncPlanForm)typeof(MainForm).GetProperty("SyncPlanForm", Any).GetValue(Frm);
                    typeof(SyncPlanForm).GetField("_SyncPlan", Any).SetValue(Form, Plan);
                    object Pairs = typeof(SyncPlanForm).GetField("cmbPairs", Any).GetValue(Form);
                    Pairs.GetType().GetProperty("SyncPairs").SetValue(Pairs, new List<SyncPair>(new SyncPair[] { Pair }));
                    Pairs.GetType().GetProperty("SelectedSyncPair").SetValue(Pairs, Pair);
                    Edit(Form, Pair, Plan.Pairs[0].SyncTree, (Infralution.Controls.VirtualTree.VirtualTree)typeof(SyncPlanForm).GetField("vtSyncTree", Any).GetValue(Form));
                }
                finally
                {
                    Frm.Dispose();
                    SyncProjectStore.CloseProject();
                }
            }
            finally
            {
                Directory.Delete(Root, true);
            }
        }

        [Fact]
        public void DirectionAndEqualChangeTheSelectedPlanItems()
        {
            WithPlan((Left, Right) =>
            {
                File.WriteAllText(Path.Combine(Left, "diff.txt"), "left");
                File.WriteAllText(Path.Combine(Right, "diff.txt"), "right text");
                File.SetLastWriteTimeUtc(Path.Combine(Right, "diff.txt"), DateTime.UtcNow.AddDays(-1));
                File.WriteAllText(Path.Combine(Left, "onlyL.txt"), "only left");
            }, (PlanForm, Pair, Tree, View) =>
            {
                SyncTree Diff = Find(Tree, "diff.txt");
                SyncTree OnlyLeft = Find(Tree, "onlyL.txt");
                Assert.Equal(SyncActionType.CopyLeftToRight, Diff.Value.Action);

                View.SelectedItems = new ArrayList { Diff };
                Call(PlanForm, "ChangeTransferDirection", Direction("RightToLeft"));
                Assert.Equal(SyncActionType.CopyRightToLeft, Diff.Value.Action);
                Call(PlanForm, "ChangeTransferDirection", Direction("Swap"));
                Assert.Equal(SyncActionType.CopyLeftToRight, Diff.Value.Action);

                View.SelectedItems = new ArrayList { OnlyLeft };
                Call(PlanForm, "MarkItemsToStampEqual");
                Assert.Equal(SyncActionType.StampLeftToRight, OnlyLeft.Value.Action);
                Assert.Equal(SyncActionType.CopyLeftToRight, Diff.Value.Action);
            });
        }

        [Fact]
        public void RightLeavesRightOnlyItemsCopyingLeft()
        {
            WithPlan((Left, Right) =>
            {
                File.WriteAllText(Path.Combine(Right, "rightonly.txt"), "only right");
                Directory.CreateDirectory(Path.Combine(Right, "rdir"));
                File.WriteAllText(Path.Combine(Right, "rdir", "in.txt"), "in");
            }, (PlanForm, Pair, Tree, View) =>
            {
                // The Right button sets LeftToRight; a one-sided item has no left side to copy from.
                View.SelectedItems = new ArrayList { Find(Tree, "rightonly.txt"), Find(Tree, "rdir") };
                Call(PlanForm, "ChangeTransferDirection", Direction("LeftToRight"));
                Assert.Equal(SyncActionType.CopyRightToLeft, Find(Tree, "rightonly.txt").Value.Action);
                Assert.Equal(SyncActionType.CopyRightToLeft, Find(Tree, "rdir").Value.Action);
            });
        }

        [Fact]
        public void RemovePermanentlyUnchecksTheItemsForTheNextPlan()
        {
            WithPlan((Left, Right) =>
            {
                Directory.CreateDirectory(Path.Combine(Left, "docs", "sub"));
                File.WriteAllText(Path.Combine(Left, "docs", "sub", "a.txt"), "a");
                File.WriteAllText(Path.Combine(Left, "gone.txt"), "gone");
                File.WriteAllText(Path.Combine(Left, "kept.txt"), "kept");
            }, (PlanForm, Pair, Tree, View) =>
            {
                View.SelectedItems = new ArrayList { Find(Tree, "docs"), Find(Tree, "gone.txt") };
                // Answers Yes to the confirmation, as a user would.
                Timer Answer = new Timer { Interval = 200 };
                Answer.Tick += delegate
                {
                    Form Top = null;
                    foreach (Form Open in Application.OpenForms)
                        if (Open.Visible) Top = Open;
                    if (Top != null && Top.GetType().Name == "PromptForm")
                        Top.DialogResult = DialogResult.Yes;
                };
                Answer.Start();
                try
                {
                    Call(PlanForm, "RemoveSelectedItems", true);
                }
                finally
                {
                    Answer.Stop();
                }
                Assert.Null(Find(Tree, "docs"));
                SyncProjectStore.SaveProject();

                SyncTree Next = new SyncPlanCreator(SyncOptionsStore.Options, SyncProjectStore.Project, new SyncPair[] { Pair }).Create().Pairs[0].SyncTree;
                Assert.Null(Find(Next, "docs"));
                Assert.Null(Find(Next, "gone.txt"));
                Assert.NotNull(Find(Next, "kept.txt"));
            });
        }

        [Fact]
        public void SelectAllMatchesInTheFlatViewSelectsThemInTheList()
        {
            WithPlan((Left, Right) =>
            {
                File.WriteAllText(Path.Combine(Left, "a.txt"), "a");
                File.WriteAllText(Path.Combine(Left, "b.txt"), "b");
                File.WriteAllText(Path.Combine(Right, "r.txt"), "r");
            }, (PlanForm, Pair, Tree, View) =>
            {
                Call(PlanForm, "ShowListView");
                // A right click on the left-to-right count selects every item copied that way.
                Call(PlanForm, "pbStatsRight_MouseClick", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                Infralution.Controls.VirtualTree.VirtualTree List = (Infralution.Controls.VirtualTree.VirtualTree)typeof(SyncPlanForm).GetField("vtSyncList", Any).GetValue(PlanForm);
                Assert.Equal(new[] { Find(Tree, "a.txt"), Find(Tree, "b.txt") }, List.SelectedItems.Cast<SyncTree>().OrderBy(Item => Item.Value.Item.GetFileName(Side.Left)));
            });
        }

        [Fact]
        public void FlatViewFollowsThePairChosenInTheTreeView()
        {
            WithPlan((Left, Right) =>
            {
                File.WriteAllText(Path.Combine(Left, "one.txt"), "one");
                Directory.CreateDirectory(Path.Combine(Left, "..", "L2"));
                Directory.CreateDirectory(Path.Combine(Left, "..", "R2"));
                File.WriteAllText(Path.Combine(Left, "..", "L2", "two.txt"), "two");
            }, (PlanForm, Pair, Tree, View) =>
            {
                SyncPair Second = new SyncPair();
                SyncProjectStore.Project.SyncPairs.Add(Second);
                Second.LeftSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                Second.LeftSyncLocation.Path = Path.Combine(Pair.LeftSyncLocation.Path, "..", "L2");
                Second.RightSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                Second.RightSyncLocation.Path = Path.Combine(Pair.LeftSyncLocation.Path, "..", "R2");
                Second.CheckStatus();
                SyncProjectStore.Project.CheckSyncPairsAreInSnapshot();
                SyncProjectStore.SaveProject();
                SyncPlan Plan = (SyncPlan)typeof(SyncPlanForm).GetField("_SyncPlan", Any).GetValue(PlanForm);
                Plan.Pairs.Add(new SyncPlanCreator(SyncOptionsStore.Options, SyncProjectStore.Project, new SyncPair[] { Second }).Create().Pairs[0]);
                object Pairs = typeof(SyncPlanForm).GetField("cmbPairs", Any).GetValue(PlanForm);
                Pairs.GetType().GetProperty("SyncPairs").SetValue(Pairs, new List<SyncPair>(new SyncPair[] { Pair, Second }));
                Pairs.GetType().GetProperty("SelectedSyncPair").SetValue(Pairs, Pair);

                // Flat View once, back to the tree, the second pair, then Flat View again.
                Call(PlanForm, "ShowListView");
                Call(PlanForm, "ShowTreeView");
                Pairs.GetType().GetProperty("SelectedSyncPair").SetValue(Pairs, Second);
                Call(PlanForm, "ShowListView");
                Infralution.Controls.VirtualTree.VirtualTree List = (Infralution.Controls.VirtualTree.VirtualTree)typeof(SyncPlanForm).GetField("vtSyncList", Any).GetValue(PlanForm);
                SyncTree Only = Assert.Single((List<SyncTree>)List.DataSource);
                Assert.Equal("two.txt", Only.Value.Item.GetFileName(Side.Left));
            });
        }

        [Fact]
        public void NoPairSelectedShowsAnEmptyTree()
        {
            WithPlan((Left, Right) =>
            {
                File.WriteAllText(Path.Combine(Left, "a.txt"), "a");
            }, (PlanForm, Pair, Tree, View) =>
            {
                object Pairs = typeof(SyncPlanForm).GetField("cmbPairs", Any).GetValue(PlanForm);
                Pairs.GetType().GetProperty("SelectedSyncPair").SetValue(Pairs, null);
                Assert.Null(View.DataSource);
            });
        }

        [Fact]
        public void FlatViewOfAClearedPlanIsEmpty()
        {
            WithPlan((Left, Right) =>
            {
                File.WriteAllText(Path.Combine(Left, "a.txt"), "a");
            }, (PlanForm, Pair, Tree, View) =>
            {
                // As after a sync that left nothing to do: the plan is cleared, then Flat View.
                PlanForm.Clear();
                Call(PlanForm, "ShowListView");
                Infralution.Controls.VirtualTree.VirtualTree List = (Infralution.Controls.VirtualTree.VirtualTree)typeof(SyncPlanForm).GetField("vtSyncList", Any).GetValue(PlanForm);
                Assert.Empty((IList)List.DataSource);
            });
        }

        [Fact]
        public void SearchingAClearedPlanFindsNothing()
        {
            WithPlan((Left, Right) =>
            {
                File.WriteAllText(Path.Combine(Left, "a.txt"), "a");
            }, (PlanForm, Pair, Tree, View) =>
            {
                PlanForm.Clear();
                // Closes the "nothing found" notes, as a user would.
                List<Form> Notes = new List<Form>();
                Timer Answer = new Timer { Interval = 200 };
                Answer.Tick += delegate
                {
                    Form Top = null;
                    foreach (Form Open in Application.OpenForms)
                        if (Open.Visible) Top = Open;
                    if (Top != null && Top.GetType().Name == "PromptForm")
                    {
                        if (!Notes.Contains(Top)) Notes.Add(Top);
                        Top.DialogResult = DialogResult.OK;
                    }
                };
                Answer.Start();
                try
                {
                    // A left click on a count finds the next such item, a right click all of them;
                    // in the tree view, then in the flat view.
                    foreach (string ViewMethod in new[] { "ShowTreeView", "ShowListView" })
                    {
                        Call(PlanForm, ViewMethod);
                        Call(PlanForm, "pbStatsRight_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        Call(PlanForm, "pbStatsRight_MouseClick", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                    }
                    // A quick find in all pairs (with its first-find hint).
                    PlanForm.FindAction = FindAction.NextAllSyncPairs;
                    Call(PlanForm.MainForm, "butQFRight_Click", null, EventArgs.Empty);
                }
                finally
                {
                    Answer.Stop();
                }
                Assert.Equal(6, Notes.Count);
            });
        }

        [Fact]
        public void CancellingTheSyncEndsItAsCancelledByTheUser()
        {
            WithPlan((Left, Right) =>
            {
                File.WriteAllText(Path.Combine(Left, "a.txt"), "a");
                File.WriteAllText(Path.Combine(Left, "b.txt"), "b");
            }, (PlanForm, Pair, Tree, View) =>
            {
                // The user cancels as the first file is about to be copied, as Escape does; the
                // copy waits until the screen has passed the cancel on.
                bool Cancelled = false;
                Pair.LeftSyncLocation.FileSystem.BeforeTransfer += delegate
                {
                    if (Cancelled) return;
                    Cancelled = true;
                    Call(PlanForm, "Abort");
                    BackgroundProcess Process = (BackgroundProcess)typeof(SyncPlanForm).GetField("_SyncRunProcess", Any).GetValue(PlanForm);
                    DateTime Until = DateTime.Now.AddSeconds(20);
                    while (!Process.CancelProcess && DateTime.Now < Until)
                        System.Threading.Thread.Sleep(20);
                };
                // The sync runs on the working snapshot, as after the plan screen's own planning.
                SyncProjectStore.StartWithWorkingSnapshot();
                Call(PlanForm, "RunSync", null, null, false);

                Assert.True(Cancelled);
                Assert.True(PlanForm.Aborted);
                Assert.Equal(AbortReason.UserCancelled, PlanForm.AbortReason);
                Assert.False(File.Exists(Path.Combine(Pair.RightSyncLocation.Path, "a.txt")) && File.Exists(Path.Combine(Pair.RightSyncLocation.Path, "b.txt")));
            });
        }
    }
}
