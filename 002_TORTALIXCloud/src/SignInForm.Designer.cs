namespace TORTALIX.Cloud
{
    partial class SignInForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            WebBrowser = new System.Windows.Forms.WebBrowser();
            SuspendLayout();
            // 
            // WebBrowser
            // 
            WebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            WebBrowser.Location = new System.Drawing.Point(0, 0);
            WebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            WebBrowser.Name = "WebBrowser";
            WebBrowser.Size = new System.Drawing.Size(981, 662);
            WebBrowser.TabIndex = 0;
            WebBrowser.DocumentCompleted += WebBrowser_DocumentCompleted;
            // 
            // SignInForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(981, 662);
            Controls.Add(WebBrowser);
            Location = new System.Drawing.Point(0, 0);
            Name = "SignInForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "OneDrive sign in";
            ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser WebBrowser;
        #endregion
    }
}
