using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DevComponents.DotNetBar;
using TORTALIX.Company;
using TORTALIX.DiffApp;
using TORTALIX.TextEditor;
using TORTALIX.WinDiff;
using Xunit;

namespace TorteNor.Tests.WinDiff
{
	/// <summary>
	/// The Diff window's own rules over the compare control (needs a display: xvfb-run). It
	/// starts the licence check as the program does, so it shares the licence tests' collection.
	/// </summary>
	[Collection("TORTALIXLicense")]
	public class DiffFormTests : IDisposable
	{
		private string _Folder = Path.Combine(Path.GetTempPath(), "DiffFormTests" + Guid.NewGuid().ToString("N"));

		public DiffFormTests()
		{
			Directory.CreateDirectory(_Folder);
			TORTALIXLicense.Initialize((IDotNetReactor)Activator.CreateInstance(typeof(DiffForm).Assembly.GetType("TORTALIX.DiffApp.DiffReactor"), true));
		}

		public void Dispose()
		{
			Directory.Delete(_Folder, true);
		}

		private static T Field<T>(DiffForm Form, string Name)
		{
			return (T)typeof(DiffForm).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		[Fact]
		public void ViewButtonsFoldTheUnchangedText()
		{
			string File1 = Path.Combine(_Folder, "left.txt");
			string File2 = Path.Combine(_Folder, "right.txt");
			File.WriteAllLines(File1, Enumerable.Range(1, 30).Select(i => "line " + i));
			File.WriteAllLines(File2, Enumerable.Range(1, 30).Select(i => i == 20 ? "LINE 20" : "line " + i));
			using (DiffForm Form = new DiffForm())
			{
				Form.OpenFiles(File1, File2);
				DiffEditor Diff = Field<DiffEditor>(Form, "DiffEditor");
				AdvancedTextEditor Left = Diff.Controls.OfType<AdvancedTextEditor>().OrderBy(e => e.Left).First();
				ButtonItem FullText = Field<ButtonItem>(Form, "butFullText");
				ButtonItem Context = Field<ButtonItem>(Form, "butContextDiff");
				ButtonItem DiffOnly = Field<ButtonItem>(Form, "butDiffOnly");

				DiffOnly.RaiseClick();
				Assert.Equal(DiffEditor.OutlineMode.Changes, Diff.Outline);
				Assert.Equal(new[] { false, false, true }, new[] { FullText.Checked, Context.Checked, DiffOnly.Checked });
				Assert.True(Left.Outlining.IsCollapsed(18));
				Assert.False(Left.Outlining.IsCollapsed(19));

				Context.RaiseClick();
				Assert.Equal(DiffEditor.OutlineMode.Context, Diff.Outline);
				Assert.False(Left.Outlining.IsCollapsed(18));
				Assert.True(Left.Outlining.IsCollapsed(5));

				FullText.RaiseClick();
				Assert.Equal(DiffEditor.OutlineMode.None, Diff.Outline);
				Assert.True(FullText.Checked && !Context.Checked && !DiffOnly.Checked);
				Assert.False(Left.Outlining.IsCollapsed(5));
			}
		}
	}
}
