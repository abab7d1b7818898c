/*
 * Shows the license agreement in a read-only box and, when acceptance is required, makes the user
 * pick accept or not accept before the OK button can be used. The constructor builds the text from
 * a template, filling in the product name and a usage clause chosen by the standalone setting.
 * After the dialog closes, the caller reads Accepted, which is true only when the accept option
 * was checked.
 */
using System;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TORTALIX.Company
{
    public partial class EulaForm : AdvancedForm
    {
        /// <summary>
        /// With AcceptRequired false the dialog becomes a plain view: both options are hidden and
        /// OK starts enabled, and Accepted then reports false because the accept option is never
        /// checked.
        /// </summary>
        public EulaForm(bool AcceptRequired)
        {
            InitializeComponent();

            if (!AcceptRequired)
            {
                rbAccept.Visible = false;
                rbNotAccept.Visible = false;

                // The designer leaves OK disabled; without this the view-only dialog could not be
                // confirmed with OK.
                butOk.Enabled = true;
            }

            // $Product and $Usage are placeholders replaced below; every line ends in CRLF because
            // a multiline text box breaks lines on that pair.
            string EULA = "LICENSE \r\n\r\n" +
            "TORTALIX Software hereby gives you a non-exclusive license to use the software $Product (the Software).  " +
            "For evaluation, the license is granted, and is time-limited.  For registered release you have to pay a license fee, by following instructions prompted by the program. \r\n \r\n" +
            "You may:  \r\n" + 
            "$Usage\r\n" +
            "- copy the Software for archival purposes, provided any copy contains all of the original Software's proprietary notices.  \r\n" +
            " \r\n" +
            "You may not:  \r\n" +
            "- permit other individuals to use the Software except under the terms listed above;  \r\n" +
            "- modify, translate, reverse engineer, decompile, disassemble (except to the extent applicable laws specifically prohibit such restriction),  \r\n" +
            "- create derivative works based on the Software;  \r\n" +
            "- copy the Software (except as specified above);  \r\n" +
            "- rent, lease, transfer or otherwise transfer rights to the Software;  \r\n" +
            "- remove any proprietary notices or labels on the Software.  \r\n" +
            " \r\n" +
            "TERMINATION.  \r\n" +
            "The license will terminate automatically if you fail to comply with the limitations described above. On termination, you must destroy all copies of the Software and Documentation.  \r\n" +
            " \r\n" +
            " \r\n" +
            "DISCLAIMER OF WARRANTY  \r\n" +
            "\r\n" +
            "The Software is provided on an AS IS basis, without warranty of any kind, including without limitation the warranties of merchantability, fitness for a particular purpose and non-infringement.  \r\n" +
            "The entire risk as to the quality and performance of the Software is borne by you.  \r\n" +
            "Should the Software prove defective, you and not TORTALIX Software assume the entire cost of any service and repair.  \r\n" +
            " \r\n" +
            "TORTALIX SOFTWARE IS NOT RESPONSIBLE FOR ANY INDIRECT, SPECIAL, INCIDENTAL, OR CONSEQUENTIAL DAMAGES OF ANY CHARACTER INCLUDING, WITHOUT LIMITATION, DAMAGES FOR LOSS OF GOODWILL, WORK STOPPAGE, COMPUTER FAILURE OR MALFUNCTION, OR ANY AND ALL OTHER COMMERCIAL DAMAGES OR LOSSES.  \r\n" +
            " \r\n" +
            "Title, ownership rights and intellectual property rights in and to the Software shall remain with TORTALIX Software. The Software is protected by international copyright treaties.  \r\n";

            EULA = EULA.Replace("$Product", Application.ProductName);

            // Standalone builds get one clause about running from an external drive on one
            // computer at a time; other builds get two clauses about a single computer and a
            // second one for the same person.
            if (ProgramInfo.StandaloneVersion)
            {
                EULA = EULA.Replace("$Usage", "- run the Software from an external drive on different computers but only one computer at any one time;");

            }
            else
            {
                EULA = EULA.Replace("$Usage", "- use the Software on any single computer;  \r\n" +
                    "- use the Software on a second computer so long as the primary user of each copy is the same person and more than one copy is not running simultaneously;");

            }

            labLicense.Text = EULA;
            // Places the caret at position 0 with nothing selected, so the text opens at its
            // beginning when focus moves to the box.
            labLicense.Select(0, 0);
            labLicense.Focus();
        }
        /// <summary>
        /// Returns true if the user accepts the license agreement.
        /// </summary>
        public bool Accepted
        {
            // Reads the radio state directly, so it is meaningful after ShowDialog returns; with
            // AcceptRequired false the option is hidden and unchecked, giving false.
            get
            {
                return rbAccept.Checked;
            }
        }

        /// <summary>
        /// Either choice enables OK, because OK only closes the dialog; the decision itself is read
        /// later through Accepted.
        /// </summary>
        private void rbAccept_Click(object sender, EventArgs e)
        {
            butOk.Enabled = true;
        }

        /// <summary>
        /// Enables OK as well so a refusal can be confirmed; picking this and pressing OK still
        /// returns DialogResult.OK with Accepted false, so callers must check Accepted and not only
        /// the dialog result.
        /// </summary>
        private void rbNotAccept_Click(object sender, EventArgs e)
        {
            butOk.Enabled = true;
        }
    }
}
