using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.RevisionArchiveApp;
using TorteNor.Tests.Company;
using Xunit;

namespace TorteNor.Tests.RevisionArchiveApp
{
	/// <summary>
	/// The archive window's own rules on an archive of a file archived three times (needs a
	/// display: xvfb-run). Its confirmations are answered Yes, as a user going ahead would.
	/// </summary>
	[Collection("TORTALIXLicense")]
	public class RevisionArchiveFormTests : IDisposable
	{
		private string _Folder = Path.Combine(Path.GetTempPath(), "RevisionArchiveFormTests" + Guid.NewGuid().ToString("N"));
		private string _FileName;
		private string _ArchiveFileName;
		private RevisionArchiveForm _Form;
		private Timer _Answer = new Timer { Interval = 100 };

		public RevisionArchiveFormTests()
		{
			TORTALIXLicenseTests.Start(false, false, 0, 0);
			Directory.CreateDirectory(_Folder);
			_FileName = Path.Combine(_Folder, "notes.txt");
			_ArchiveFileName = _FileName + ".aja";
			string[] Texts = { "one", "one\ntwo", "one\ntwo\nTHREE" };
			for (int i = 0; i < Texts.Length; i++)
			{
				File.WriteAllText(_FileName, Texts[i]);
				File.SetLastWriteTime(_FileName, DateTime.Now.AddMinutes(i - 10));
				new TORTALIX.General.RevisionArchive(_ArchiveFileName).AddFile(_FileName, "rev " + (i + 1));
			}
			_Answer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != _Form && f.Visible).ToArray())
					f.DialogResult = f.GetType().Name == "PromptForm" ? DialogResult.Yes : DialogResult.Cancel;
			};
			_Answer.Start();
			_Form = new RevisionArchiveForm(true);
			_Form.Show();
			Call("OpenArchive", _ArchiveFileName);
		}

		public void Dispose()
		{
			_Answer.Dispose();
			_Form.Dispose();
			Directory.Delete(_Folder, true);
		}

		private void Call(string Name, params object[] Args)
		{
			typeof(RevisionArchiveForm).GetMethod(Name, BindingFlags.Instance | BindingFlags.NonPublic, null, Args.Select(a => a.GetType()).ToArray(), null).Invoke(_Form, Args);
		}

		private string[] Descriptions()
		{
			TORTALIX.General.RevisionArchive Archive = new TORTALIX.General.RevisionArchive(_ArchiveFileName);
			Archive.ReadArchive();
			return Archive.Revisions.Select(r => r.Description).ToArray();
		}

		[Fact]
		public void UndoToARevisionRemovesTheNewerRevisionsAndRestoresTheFile()
		{
			File.WriteAllText(_FileName, "edited since");

			Call("UndoToRevision", 1);

			Assert.Equal(new[] { "rev 2", "rev 1" }, Descriptions());
			Assert.Equal("one\ntwo", File.ReadAllText(_FileName));
		}

		[Fact]
		public void UndoAHostHandlesLeavesTheFileToTheHost()
		{
			RevisionArchiveFormUndoEventArgs Seen = null;
			_Form.Undo += (s, e) => { Seen = e; return new RevisionArchiveOperationResult(true, null); };
			File.WriteAllText(_FileName, "edited since");

			Call("UndoToRevision", 2);

			Assert.Equal(new[] { "rev 1" }, Descriptions());
			// After the newer revisions are gone the chosen one is the top revision, number 0.
			Assert.Equal(_ArchiveFileName, Seen.ArchiveFileName);
			Assert.Equal(0, Seen.RevisionNo);
			Assert.True(Seen.Handled);
			Assert.Equal("edited since", File.ReadAllText(_FileName));
		}

		[Fact]
		public void FindInRevisionsMarksTheRevisionsHoldingTheText()
		{
			Call("FindRevisions", "TWO", true, false);
			TORTALIX.General.RevisionArchive Archive = (TORTALIX.General.RevisionArchive)typeof(RevisionArchiveForm).GetField("_Archive", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_Form);
			Assert.Equal(new[] { true, true, false }, Archive.Revisions.Select(r => r.SearchMatch));

			Call("FindRevisions", "three", false, false);
			Assert.Equal(new[] { false, false, false }, Archive.Revisions.Select(r => r.SearchMatch));
		}
	}
}
