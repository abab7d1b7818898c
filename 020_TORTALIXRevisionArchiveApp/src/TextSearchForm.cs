/*
 * A modal dialog that collects a search text plus ignore-case and regular-expression flags. Each
 * property reads or writes its control directly, so values set before showing appear as defaults,
 * and values read after closing reflect the user's edits. OK closes the dialog with
 * DialogResult.OK only when the form's control validation passes. Cancel closes it through the
 * cancel result set in the designer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TORTALIX.RevisionArchiveApp
    {
    public partial class TextSearchForm : AdvancedForm
        {
        public string Description
            {
            get
                {
                return (labDescription.Text);
                }

            set
                {
                labDescription.Text = value;
                }
            }

        public string SearchText
                {
                get
                    {
                    return (txtSearchText.Text);
                    }

                set
                    {
                    txtSearchText.Text = value;
                    }
                }

        /// <summary>
        /// Starts as true, because the designer sets the box to checked.
        /// </summary>
        public bool IgnoreCase
            {
            get
                {
                return (chkIgnoreCase.Checked);
                }

            set
                {
                chkIgnoreCase.Checked = value;
                }
            }

        public bool UseRegularExpressions
            {
            get
                {
                return (chkUseRegularExpressions.Checked);
                }

            set
                {
                chkUseRegularExpressions.Checked = value;
                }
            }

        public TextSearchForm()
            {
            InitializeComponent();
            }

        /// <summary>
        /// Returning early when validation fails keeps the dialog open, and assigning DialogResult
        /// is what closes a modal form.
        /// </summary>
        private void butOk_Click(object sender, EventArgs e)
            {
            if (ValidControls( ) == false) { return; }

            DialogResult = DialogResult.OK;
            }
        }
    }
