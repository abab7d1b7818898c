/*
 * Provides a base form for file-system pages, holding a file system, a string settings dictionary
 * and two flags. Showing the form fails unless FileSystem has been assigned. The public Valid,
 * FocusFirstControl and Finished methods each forward to a protected virtual hook, so derived
 * forms supply the behaviour and callers use only the public entry points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinControls;
using TORTALIX.General;
using TORTALIX.Company;

namespace TorteNor
{
    public class FileSystemBaseForm : AdvancedForm
    {
        private GenericFileSystem _FileSystem;

        /// <summary>
        /// The constructor creates an empty dictionary, but the setter can replace it, including
        /// with null.
        /// </summary>
        private Dictionary<string, string> _CustomSettings;

        private bool _TimeStampAfterCopy;

        private bool _LeftSide;

        public GenericFileSystem FileSystem
        {
            get
            {
                return this._FileSystem;
            }
            set
            {
                this._FileSystem = value;
            }
        }

        public Dictionary<string, string> CustomSettings
        {
            get
            {
                return this._CustomSettings;
            }
            set
            {
                this._CustomSettings = value;
            }
        }

        public bool TimeStampAfterCopy
        {
            get
            {
                return this._TimeStampAfterCopy;
            }
            set
            {
                this._TimeStampAfterCopy = value;
            }
        }

        public bool LeftSide
        {
            get
            {
                return this._LeftSide;
            }
            set
            {
                this._LeftSide = value;
            }
        }

        /// <summary>
        /// This has no field of its own: it is the inverse of LeftSide, so setting RightSide = true
        /// stores LeftSide = false.
        /// </summary>
        public bool RightSide
        {
            get
            {
                return !LeftSide;
            }
            set
            {
                LeftSide = !value;
            }
        }

        /// <summary>
        /// The null check runs before base.OnShowing, so a missing FileSystem throws before any
        /// other showing handling happens.
        /// </summary>
        protected override void OnShowing(AdvancedFormShowingEventArgs e)
        {
            if (this.FileSystem == null)
            {
                throw new Exception("FileSystem of FileSystemBaseForm must be defined");
            }
            // Ensure other event handling is not missed
            base.OnShowing(e);
        }

        /// <summary>
        /// The default returns false, so a derived form that does not override this always reports
        /// itself as not valid.
        /// </summary>
        protected virtual bool OnValid()
        {
            return false;
        }

        public bool Valid()
        {
            return OnValid();
        }

        protected virtual void OnFocusFirstControl()
        {
        }

        public void FocusFirstControl()
        {
            OnFocusFirstControl();
        }

        protected virtual void OnFinished()
        {
        }

        public void Finished()
        {
            OnFinished();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(292, 266);
            this.Location = new Point(0, 0);
            this.Name = "FileSystemBaseForm";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Starting with an empty dictionary lets callers add settings without creating one first.
        /// </summary>
        public FileSystemBaseForm()
        {
            _CustomSettings = new Dictionary<string, string>();
        }
    }
}
