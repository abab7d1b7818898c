using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TORTALIX.TextEditor;
using TORTALIX.WinDiff;
using Xunit;

namespace TorteNor.Tests.WinDiff
{
	/// <summary>
	/// The side-by-side compare control as the Diff window uses it (needs a display: xvfb-run).
	/// </summary>
	[Collection("TORTALIXLicense")] // with DiffFormTests: Mono's printer list must not load twice at once
	public class DiffEditorTests : IDisposable
	{
		private Form _Form = new Form();
		private DiffEditor _Diff = new DiffEditor();
		private string _Folder = Path.Combine(Path.GetTempPath(), "DiffEditorTests" + Guid.NewGuid().ToString("N"));

		public DiffEditorTests()
		{
			Directory.CreateDirectory(_Folder);
			_Form.Size = new Size(800, 400);
			_Diff.Dock = DockStyle.Fill;
			_Form.Controls.Add(_Diff);
			_Form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			_Form.Dispose();
			Directory.Delete(_Folder, true);
		}

		private AdvancedTextEditor Left
		{
			get { return _Diff.Controls.OfType<AdvancedTextEditor>().OrderBy(e => e.Left).First(); }
		}

		private AdvancedTextEditor Right
		{
			get { return _Diff.Controls.OfType<AdvancedTextEditor>().OrderBy(e => e.Left).Last(); }
		}

		private static string[] LinesOf(AdvancedTextEditor Editor)
		{
			return Enumerable.Range(0, Editor.Lines.Count).Select(i => Editor.Lines[i]).ToArray();
		}

		/// <summary>
		/// The background each row of an editor is painted with, read from the right of the row.
		/// </summary>
		private static Color[] RowColors(AdvancedTextEditor Editor, int Rows)
		{
			using (Bitmap Bitmap = new Bitmap(Editor.Width, Editor.Height))
			{
				Editor.DrawToBitmap(Bitmap, new Rectangle(0, 0, Editor.Width, Editor.Height));
				return Enumerable.Range(0, Rows).Select(r => Bitmap.GetPixel(Editor.Width - 30, r * Editor.Font.Height + Editor.Font.Height / 2)).ToArray();
			}
		}

		private static void AssertColors(Color[] Expected, Color[] Actual)
		{
			Assert.Equal(Expected.Select(c => c.ToArgb()), Actual.Select(c => c.ToArgb()));
		}

		[Fact]
		public void ComparisonAlignsAndColoursAddedRemovedAndChangedLines()
		{
			Assert.True(_Diff.CompareText("one\ntwo\nthree\ngone\nfour", "one\nTWO\nthree\nfour\nfive"));
			Application.DoEvents();

			Assert.Equal(new[] { "one", "two", "three", "gone", "four", "" }, LinesOf(Left));
			Assert.Equal(new[] { "one", "TWO", "three", "", "four", "five" }, LinesOf(Right));
			Assert.Equal(3, _Diff.ChangeCount);
			Color White = _Diff.BackColor;
			// Changed lines use the common colour; a line on one side only uses that side's
			// colour, with the empty colour opposite.
			AssertColors(new[] { White, _Diff.ColorScreenChangedLine, White, _Diff.ColorScreenChanged1Line, White, _Diff.ColorScreenEmpty }, RowColors(Left, 6));
			AssertColors(new[] { White, _Diff.ColorScreenChangedLine, White, _Diff.ColorScreenEmpty, White, _Diff.ColorScreenChanged2Line }, RowColors(Right, 6));
		}

		[Fact]
		public void CopyingChangesBothWaysIsUndoneInReverse()
		{
			_Diff.CompareText("one\ntwo\nthree\ngone\nfour", "one\nTWO\nthree\nfour");
			_Diff.GotoFirstChange();
			_Diff.CopyChangesLeftToRight();
			Assert.Equal(new[] { "one", "two", "three", "", "four" }, LinesOf(Right));
			_Diff.GotoNextChange();
			// The left-only line is removed from the left, and its empty row from both sides.
			_Diff.CopyChangesRightToLeft();
			Assert.Equal(new[] { "one", "two", "three", "four" }, LinesOf(Left));
			Assert.Equal(new[] { "one", "two", "three", "four" }, LinesOf(Right));
			Assert.False(_Diff.Changes);

			_Diff.UndoCopyChanges();
			Assert.Equal(new[] { "one", "two", "three", "gone", "four" }, LinesOf(Left));
			_Diff.UndoCopyChanges();
			Assert.Equal(new[] { "one", "TWO", "three", "", "four" }, LinesOf(Right));
			Assert.True(_Diff.Changes);
			Assert.False(_Diff.CanUndoCopyChanges);
		}

		[Fact]
		public void SavingASideWritesTheMergedText()
		{
			string File1 = Path.Combine(_Folder, "left.txt");
			string File2 = Path.Combine(_Folder, "right.txt");
			File.WriteAllText(File1, "one\r\ntwo\r\nthree\r\n");
			File.WriteAllText(File2, "one\r\nthree\r\nextra\r\n");
			_Diff.CompareFiles(File1, File2);
			_Diff.GotoFirstChange();
			_Diff.CopyChangesLeftToRight();
			Assert.True(_Diff.NeedsSavingRight);

			_Diff.SaveRight(File2);

			Assert.Equal(new[] { "one", "two", "three", "extra" }, File.ReadAllLines(File2));
			Assert.False(_Diff.NeedsSavingRight);
		}

		[Fact]
		public void PrintingGoesOnUntilTheLastLineIsPrinted()
		{
			// One line too long for a page: its remainder needs the next page.
			string Text = string.Join(" ", Enumerable.Repeat("word", 3000));
			_Diff.CompareText(Text, Text);
			System.Drawing.Printing.PrintDocument Document = _Diff.Print();
			Document.PrintController = new System.Drawing.Printing.PreviewPrintController();
			int Pages = 0;
			Document.PrintPage += (s, e) => { Pages++; };
			Document.Print();
			Assert.True(Pages > 1);
		}
	}
}
