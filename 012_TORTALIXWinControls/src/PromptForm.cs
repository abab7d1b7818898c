/*
 * Builds a modal prompt dialog with an icon, a read-only message box, up to four buttons and an
 * optional "don't show again" check box, and sizes the dialog to fit the message. The constructor
 * records the message box's designer size and the size of everything around it. The Message setter
 * measures the text against the screen's working area, resizes the client area from those two
 * sizes, and re-lays out the visible buttons. OnShowing chooses focus and whether to become
 * topmost, and OnShown applies that. Key presses C, H, N, O and Y act only for buttons whose Show
 * flag is set, and Escape always cancels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
    internal partial class PromptForm : AdvancedForm
    {
        /// <summary>
        /// Designer size of txtMessage (234x72), passed as the smallest size the measured text may
        /// take.
        /// </summary>
        Size MinLabelSize;
        /// <summary>
        /// Client size minus the message box; with designer values 336x171 - 234x72 = 102x99, the
        /// room the icon, check box and buttons need.
        /// </summary>
        Size FormSizeWithoutLabel;
        private bool _NeedsTopMost = false;
        /// <summary>
        /// The OK and Yes flags both drive butOk, which stays visible while either flag is true.
        /// </summary>
        private bool _ShowOkButton = false;
        private bool _ShowYesButton = false;
        private bool _ShowCancelButton = false;
        private bool _ShowNoButton = false;
        private bool _ShowHelpButton = false;
        /// <summary>
        /// True sends initial focus and AcceptButton to butOk, false to butNo.
        /// </summary>
        private bool _DefaultAnswer = true;

        public PromptForm()
        {
            InitializeComponent();

            // store the initial gaps
            MinLabelSize = txtMessage.Size;
            // Must follow InitializeComponent so both sizes come from the designer layout.
            FormSizeWithoutLabel = this.ClientSize - txtMessage.Size;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Lays out buttons made visible after Message was last set, since the Message setter
            // only lays out the buttons visible at that time.
            AllignButtons(new Control[] {this.butOk, this.butNo, this.butCancel, this.butHelp}, 10);
        }

        protected override void OnShowing(AdvancedFormShowingEventArgs e)
        {
            base.OnShowing(e);

            // if parents are topmost then set us as topmost also
            if (Form.ActiveForm != null && Form.ActiveForm.TopMost)
            {
                // Recorded here but applied in OnShown, once the dialog is on screen.
                _NeedsTopMost = true;
            }

            // set where the focus should go
            if (this.DefaultAnswer)
            {
                // Mirrors the AcceptButton choice made by the DefaultAnswer setter.
                this.ActiveControl = this.butOk;
            }
            else
            {
                this.ActiveControl = this.butNo;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (_NeedsTopMost)
            {
                this.TopMost = true;
            }

            this.BringToFront();
            this.Activate();
        }

        public string Message
        {
            get { return this.txtMessage.Text; }
            set
            {
                // set the text
                this.txtMessage.Text = value;

                // work out size of text
                Size MaxLabelSize = (Screen.GetWorkingArea(this).Size - FormSizeWithoutLabel) - new Size(50, 50);
                int CharsFitted;
                int LinesFilled;

                using (Graphics g = this.txtMessage.CreateGraphics())
                {
                    // Measures between MinLabelSize and a maximum of working area minus 102x99
                    // minus 50x50, so a 1920x1040 area allows 1768x891; CharsFitted and
                    // LinesFilled drive the alignment and scroll-bar choices below.
                    Size TextSize = General.DrawTools.CalculateTextSize(this.txtMessage.Text, g, this.txtMessage.Font, this.MinLabelSize, MinLabelSize, MaxLabelSize, default(General.ExpandableType), out CharsFitted, out LinesFilled);
                    // Adds 20 px of padding each way, so text measured at 300x40 gives a client
                    // size of 102+320 by 99+60, i.e. 422x159.
                    TextSize += new Size(20, 20);
                    this.ClientSize = FormSizeWithoutLabel + TextSize;
                }

                // align text properly
                if (LinesFilled < 2)
                {
                    // Text that fits on one line is centred.
                    this.txtMessage.TextAlign = HorizontalAlignment.Center;
                }
                else
                {
                    this.txtMessage.TextAlign = HorizontalAlignment.Left;
                }

                // decide whether we need scroll bars
                if (CharsFitted < this.txtMessage.Text.Length)
                {
                    // Characters that did not fit within the maximum size stay reachable through a
                    // vertical scroll bar.
                    this.txtMessage.ScrollBars = ScrollBars.Vertical;
                }
                else
                {
                    this.txtMessage.ScrollBars = ScrollBars.None;
                }

                // The client width has just changed, so the buttons are positioned again.
                AllignButtons(new Control[] { this.butOk, this.butNo, this.butCancel, this.butHelp }, 10);
            }
        }

        /// <summary>
        /// Places the visible buttons left to right in array order with GapSize between them and
        /// only moves Left, so each keeps its designer Top. Two visible 75 px buttons with gap 10
        /// need 75+75+10 = 160 px, and the first starts at the X that CalcAlignPosition gives for
        /// that width with BottomCenter.
        /// </summary>
        private void AllignButtons(Control[] Buttons, int GapSize)
        {
            // work out how much space they need to fit
            int SpaceRequired = 0;
            int NoOfButtons = 0;
            foreach (Control Button in Buttons)
            {
                if (Button.Visible)
                {
                    NoOfButtons += 1;
                    SpaceRequired += Button.Width;
                }
            }

            if (NoOfButtons == 0)
            {
                // Leaving here avoids a negative gap count when no button is visible.
                return;
            }

            SpaceRequired += (NoOfButtons - 1) * GapSize;

            // position the buttons
            int XPos = General.DrawTools.CalcAlignPosition(ClientSize, Padding.Empty, new Size(SpaceRequired, 0), ContentAlignment.BottomCenter).X;
            foreach (Control Button in Buttons)
            {
                if (Button.Visible)
                {
                    Button.Left = XPos;
                    XPos += Button.Width + GapSize;
                }
            }
        }

        /// <summary>
        /// Each icon method replaces pbMain's image, so the call made last decides the icon.
        /// </summary>
        public void ShowInfoIcon()
        {
            this.pbMain.Image = Images.Info72;
        }

        public void ShowErrorIcon()
        {
            this.pbMain.Image = Images.Error72;
        }

        public void ShowWarningIcon()
        {
            this.pbMain.Image = Images.Warning72;
        }

        public void ShowQuestionIcon()
        {
            this.pbMain.Image = Images.Help72;
        }

        public bool ShowOkButton
        {
            get { return _ShowOkButton; }
            set
            {
                _ShowOkButton = value;
                
                // OK and Yes share butOk, so the flag set true last decides its text and
                // DialogResult; clearing one flag leaves the button visible under the other
                // without restoring its text.
                this.butOk.Visible = value || _ShowYesButton;
                if (value)
                {
                    this.butOk.Text = "OK";
                    this.butOk.DialogResult = DialogResult.OK;
                }
            }
        }

        public bool ShowYesButton
        {
            get { return _ShowYesButton; }
            set
            {
                _ShowYesButton = value;
                
                this.butOk.Visible = value || _ShowOkButton;
                if (value)
                {
                    this.butOk.Text = "Yes";
                    this.butOk.DialogResult = DialogResult.Yes;
                }
            }
        }

        public bool ShowCancelButton
        {
            get { return _ShowCancelButton; }
            set
            {
                _ShowCancelButton = value;
                
                // butCancel keeps the Cancel DialogResult set in the designer.
                this.butCancel.Visible = value;
                if (value)
                {
                    this.butCancel.Text = "Cancel";
                }
            }
        }

        public bool ShowNoButton
        {
            get { return _ShowNoButton; }
            set
            {
                _ShowNoButton = value;
                
                // butNo keeps the No DialogResult set in the designer.
                this.butNo.Visible = value;
                if (value)
                {
                    this.butNo.Text = "No";
                }
            }
        }

        public bool ShowHelpButton
        {
            get { return _ShowHelpButton; }
            set
            {
                _ShowHelpButton = value;
                
                this.butHelp.Visible = value;
            }
        }

        public bool DefaultAnswer
        {
            get { return _DefaultAnswer; }
            set
            {
                _DefaultAnswer = value;
                
                if (value)
                {
                    // Enter then presses butOk, giving OK or Yes, whichever that button was last
                    // set to.
                    this.AcceptButton = this.butOk;
                }
                else
                {
                    this.AcceptButton = this.butNo;
                }
            }
        }

        public bool OptionalDialog
        {
            // No backing field: the check box's visibility is the state.
            get { return this.chkShow.Visible; }
            set { this.chkShow.Visible = value; }
        }

        public string OptionalCheckBoxText
        {
            get { return this.chkShow.Text; }
            set { this.chkShow.Text = value; }
        }

        public bool ShowAgain
        {
            // Inverted, so a checked "don't show again" box reads as false.
            get { return !this.chkShow.Checked; }
            set { this.chkShow.Checked = !value; }
        }

        /// <summary>
        /// No help retrieval at the moment
        /// </summary>
        private void ShowHelp()
        {
        }

        private void butHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before the focused control; the checks
        /// use the Show flags, not button visibility.
        /// </summary>
        private void PromptForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.C:
                    if (ShowCancelButton)
                    {
                        this.DialogResult = this.butCancel.DialogResult;
                    }
                    break;

                case Keys.H:
                    if (ShowHelpButton)
                    {
                        ShowHelp();
                    }
                    break;

                case Keys.N:
                    if (ShowNoButton)
                    {
                        this.DialogResult = this.butNo.DialogResult;
                    }
                    break;

                case Keys.O:
                    if (ShowOkButton)
                    {
                        // O and Y both return butOk's current DialogResult, which is OK or Yes
                        // depending on which flag was set last.
                        this.DialogResult = this.butOk.DialogResult;
                    }
                    break;

                case Keys.Y:
                    if (ShowYesButton)
                    {
                        this.DialogResult = this.butOk.DialogResult;
                    }
                    break;

                case Keys.Escape:
                    // Escape cancels even when the Cancel button is hidden.
                    this.DialogResult = DialogResult.Cancel;
                    break;
            }
        }
    }
}
