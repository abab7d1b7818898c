using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TORTALIX.WinControls;
using Xunit;

namespace TorteNor.Tests.WinControls
{
    /// <summary>
    /// What the amount and duration boxes of the forms read from typed text.
    /// </summary>
    public class EditParsingTests
    {
        public EditParsingTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        [Fact]
        public void CurrencyEditReadsAmountsAndFormatsValues()
        {
            AdvancedCurrencyEdit Edit = new AdvancedCurrencyEdit();
            Edit.Text = "1,234.567";
            Assert.Equal(1234.57m, Edit.Value);

            // Negatives are read as positive unless allowed.
            Edit.Text = "-12";
            Assert.Equal(12m, Edit.Value);
            Edit.AllowNegative = true;
            Assert.Equal(-12m, Edit.Value);

            // Blank is no amount, or zero when nulls are not allowed.
            Edit.Text = " ";
            Assert.Null(Edit.Value);
            Edit.AllowNull = false;
            Assert.Equal(0m, Edit.Value);
            Edit.Value = null;
            Assert.Equal("0.00", Edit.Text);

            Edit.DecimalPlaces = 0;
            Edit.Value = 1234.4m;
            Assert.Equal("1,234", Edit.Text);
            Assert.Throws<ArgumentException>(() => Edit.DecimalPlaces = 5);
        }

        [Fact]
        public void CurrencyEditRaisesValueChangedOnlyWhenTheAmountChanges()
        {
            AdvancedCurrencyEdit Edit = new AdvancedCurrencyEdit();
            int Changes = 0;
            Edit.ValueChanged += (s, e) => Changes++;
            Edit.Text = "5";
            Edit.Text = "5.00";
            Assert.Equal(1, Changes);
            Edit.Text = "6";
            Assert.Equal(2, Changes);
        }

        [Fact]
        public void CurrencyEditReportsTextThatIsNoAmount()
        {
            AdvancedCurrencyEdit Edit = new AdvancedCurrencyEdit();
            Edit.Text = "12abc";
            Assert.Null(Edit.Value);
            Assert.False(Edit.Valid(false));
            Assert.Equal("Invalid value", Edit.ErrorMessage);
        }

        [Fact]
        public void CurrencyEditReadsBackTheNegativesItShows()
        {
            AdvancedCurrencyEdit Edit = new AdvancedCurrencyEdit();
            Edit.AllowNegative = true;
            Edit.NegativeFormat = TORTALIX.General.NegativeFormat.Brackets;
            Edit.Value = -5m;
            Assert.Equal("(5.00)", Edit.Text);
            Assert.Equal(-5m, Edit.Value);
            Edit.NegativeFormat = TORTALIX.General.NegativeFormat.MinusSign;
            Edit.Value = -7m;
            Assert.Equal(-7m, Edit.Value);
        }

        [Fact]
        public void TimeEditReadsClockTimesHoursAndUnits()
        {
            AdvancedTimeEdit Edit = new AdvancedTimeEdit();
            Edit.Text = "1:30";
            Assert.Equal(new TimeSpan(1, 30, 0), Edit.Value);
            Edit.Text = "1.5";
            Assert.Equal(new TimeSpan(1, 30, 0), Edit.Value);
            Edit.Text = string.Empty;
            Assert.Equal(TimeSpan.Zero, Edit.Value);

            Edit.Text = "-0:45";
            Assert.Equal(new TimeSpan(0, 45, 0), Edit.Value);
            Edit.AllowNegative = true;
            Assert.Equal(new TimeSpan(0, -45, 0), Edit.Value);

            // In units of 15 minutes a part unit rounds up, and MaxValue caps the time.
            Edit.AllowNegative = false;
            Edit.Format = TORTALIX.General.TimeFormat.Units;
            Edit.UnitSize = 15;
            Edit.Text = "2";
            Assert.Equal(new TimeSpan(0, 30, 0), Edit.Value);
            Edit.Text = "0:20";
            Assert.Equal(new TimeSpan(0, 30, 0), Edit.Value);
            Edit.MaxValue = new TimeSpan(0, 15, 0);
            Assert.Equal(new TimeSpan(0, 15, 0), Edit.Value);

            Edit.Value = new TimeSpan(1, 0, 0);
            Assert.Equal("4", Edit.Text);
        }

        [Fact]
        public void ReadingTheFolderBoxCreatesNoFolder()
        {
            string NewFolder = Path.Combine(Path.GetTempPath(), "EditParsingTests" + Guid.NewGuid().ToString("N"));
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
                using (AdvancedDirEdit Edit = new AdvancedDirEdit())
                {
                    Edit.Text = NewFolder;
                    Assert.Equal(NewFolder, Edit.DirectoryName);
                    Assert.False(Directory.Exists(NewFolder));
                }
            }
            finally
            {
                Answer.Stop();
                if (Directory.Exists(NewFolder))
                    Directory.Delete(NewFolder);
            }
        }
    }
}
