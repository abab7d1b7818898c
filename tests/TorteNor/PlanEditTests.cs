using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LorneTor;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.TorteNorGui
{
    /// <summary>
    /// Edits of a plan made by the sync engine on temp folders, through the Sync Plan screen's own
    /// methods on the selected rows.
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

        [Fact]
        public void DirectionAndEqualChangeTheSelectedPlanItems()
        {
            string Root = Path.Combine(Path.GetTempPath(), "planedit-" + Guid.NewGuid().ToString("N"));
            string Left = Path.Combine(Root, "L");
            string Right = Path.Combine(Root, "R");
            Directory.CreateDirectory(Left);
            Directory.CreateDirectory(Right);
            try
            {
                File.WriteAllText(Path.Combine(Left, "diff.txt"), "left");
                File.WriteAllText(Path.Combine(Right, "diff.txt"), "right text");
                File.SetLastWriteTimeUtc(Path.Combine(Right, "diff.txt"), DateTime.UtcNow.AddDays(-1));
                File.WriteAllText(Path.Combine(Left, "onlyL.txt"), "only left");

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
                    SyncTree Tree = Plan.Pairs[0].SyncTree;
                    SyncTree Diff = Find(Tree, "diff.txt");
                    SyncTree OnlyLeft = Find(Tree, "onlyL.txt");
                    Assert.Equal(SyncActionType.CopyLeftToRight, Diff.Value.Action);

                    // As the plan screen takes a finished plan: the plan, then its pairs in the combo.
                    SyncPlanForm Form = (SyncPlanForm)typeof(MainForm).GetProperty("SyncPlanForm", Any).GetValue(Frm);
                    typeof(SyncPlanForm).GetField("_SyncPlan", Any).SetValue(Form, Plan);
                    object Pairs = typeof(SyncPlanForm).GetField("cmbPairs", Any).GetValue(Form);
                    Pairs.GetType().GetProperty("SyncPairs").SetValue(Pairs, new List<SyncPair>(new SyncPair[] { Pair }));
                    Pairs.GetType().GetProperty("SelectedSyncPair").SetValue(Pairs, Pair);
                    Infralution.Controls.VirtualTree.VirtualTree View = (Infralution.Controls.VirtualTree.VirtualTree)typeof(SyncPlanForm).GetField("vtSyncTree", Any).GetValue(Form);

                    View.SelectedItems = new ArrayList { Diff };
                    Call(Form, "ChangeTransferDirection", Direction("RightToLeft"));
                    Assert.Equal(SyncActionType.CopyRightToLeft, Diff.Value.Action);
                    Call(Form, "ChangeTransferDirection", Direction("Swap"));
                    Assert.Equal(SyncActionType.CopyLeftToRight, Diff.Value.Action);

                    View.SelectedItems = new ArrayList { OnlyLeft };
                    Call(Form, "MarkItemsToStampEqual");
                    Assert.Equal(SyncActionType.StampLeftToRight, OnlyLeft.Value.Action);
                    Assert.Equal(SyncActionType.CopyLeftToRight, Diff.Value.Action);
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
    }
}
