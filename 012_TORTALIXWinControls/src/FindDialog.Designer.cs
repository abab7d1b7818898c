using System.ComponentModel;
using System.Windows.Forms;

namespace TORTALIX.WinControls
    {
    public partial class FindDialog : AdvancedForm
        {
        private IContainer components;
        private AdvancedLabel labFindWhat;
        private AdvancedTextBox textFind;
        private AdvancedButton butCancel;
        private AdvancedButton butOk;
        private AdvancedCheckBox chkCaseSensitive;
        private AdvancedCheckBox chkForwards;
        private AdvancedCheckBox chkRegularExpressions;

        public FindDialog()
            {
            InitializeComponent();
            }

        protected override void Dispose(bool disposing)
            {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
            }

        private void InitializeComponent()
            {
            labFindWhat            = new AdvancedLabel();
            textFind               = new AdvancedTextBox();
            butCancel              = new AdvancedButton();
            butOk                  = new AdvancedButton();
            chkCaseSensitive       = new AdvancedCheckBox();
            chkForwards            = new AdvancedCheckBox();
            chkRegularExpressions  = new AdvancedCheckBox();
            
            SuspendLayout();
            // 
            // labFindWhat
            // 
            labFindWhat.AutoSize = true;
            labFindWhat.Location = new System.Drawing.Point(12, 22);
            labFindWhat.Name     = "labFindWhat";
            labFindWhat.Size     = new System.Drawing.Size(53, 13);
            labFindWhat.TabIndex = 0;
            labFindWhat.Text     = "Find what";
            // 
            // textFind
            // 
            textFind.Location = new System.Drawing.Point(71, 18);
            textFind.Name     = "textFind";
            textFind.Required = true;
            textFind.Size     = new System.Drawing.Size(234, 20);
            textFind.TabIndex = 0;
            // 
            // butCancel
            // 
            butCancel.DialogResult = DialogResult.Cancel;
            butCancel.Location     = new System.Drawing.Point(258, 121);
            butCancel.Name         = "butCancel";
            butCancel.Size         = new System.Drawing.Size(75, 23);
            butCancel.TabIndex     = 5;
            butCancel.Text         = "Cancel";
            // 
            // butOk
            // 
            butOk.Location     = new System.Drawing.Point(177, 121);
            butOk.Name         = "butOk";
            butOk.Size         = new System.Drawing.Size(75, 23);
            butOk.TabIndex     = 4;
            butOk.Text         = "OK";
            butOk.Click       += butOk_Click;
            // 
            // chkCaseSensitive
            // 
            chkCaseSensitive.AutoSize = true;
            chkCaseSensitive.Location = new System.Drawing.Point(71, 55);
            chkCaseSensitive.Name     = "chkCaseSensitive";
            chkCaseSensitive.Size     = new System.Drawing.Size(94, 17);
            chkCaseSensitive.TabIndex = 1;
            chkCaseSensitive.Text     = "Case sensitive";
            // 
            // chkForwards
            // 
            chkForwards.AutoSize = true;
            chkForwards.Checked  = true;
            chkForwards.CheckState = CheckState.Checked;
            chkForwards.Location = new System.Drawing.Point(194, 55);
            chkForwards.Name     = "chkForwards";
            chkForwards.Size     = new System.Drawing.Size(69, 17);
            chkForwards.TabIndex = 2;
            chkForwards.Text     = "Forwards";
            // 
            // chkRegularExpressions
            // 
            chkRegularExpressions.AutoSize = true;
            chkRegularExpressions.Location = new System.Drawing.Point(71, 87);
            chkRegularExpressions.Name     = "chkRegularExpressions";
            chkRegularExpressions.Size     = new System.Drawing.Size(138, 17);
            chkRegularExpressions.TabIndex = 3;
            chkRegularExpressions.Text     = "Use regular expressions";
            // 
            // FindDialog
            // 
            AcceptButton            = butOk;
            AutoScaleDimensions     = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode           = AutoScaleMode.Font;
            CancelButton            = butCancel;
            ClientSize              = new System.Drawing.Size(340, 150);
            Controls.Add(chkRegularExpressions);
            Controls.Add(chkForwards);
            Controls.Add(chkCaseSensitive);
            Controls.Add(butOk);
            Controls.Add(butCancel);
            Controls.Add(textFind);
            Controls.Add(labFindWhat);
            FormBorderStyle         = FormBorderStyle.FixedDialog;
            Name                    = "FindDialog";
            ShowInTaskbar           = false;
            StartPosition           = FormStartPosition.CenterParent;
            Text                    = "Find";
            ResumeLayout(false);
            PerformLayout();
            }
        }
    }
