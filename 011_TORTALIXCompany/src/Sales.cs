/*
 * Opens the purchase address through FileTools.RunFile, adding an affiliateid query parameter when
 * an affiliate id is set. With no purchase address it shows a message whose wording depends on
 * whether the build is a beta, and opens nothing.
 */
using System;
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TORTALIX.Company
{
    public static class Sales
    {
        public static void BuyNow()
        {
            if (ProgramInfo.PuchaseURL == null)
            {
                if (ProgramInfo.BetaVersion)
                {
                    Prompt.Info("This product can not be purchased yet because it is a beta version");
                }
                else
                {
                    Prompt.Info("This product cannot be purchased at this time");
                }
                return;
            }
            string URL = ProgramInfo.PuchaseURL;
            if (!string.IsNullOrEmpty(ProgramInfo.AffiliateId))
            {
                // Picks the separator from whether a query string already exists: an address
                // containing ?p=1 gains &affiliateid=ID, and one with no question mark gains
                // ?affiliateid=ID.
                if (URL.Contains("?")) URL = URL + "&affiliateid=" + ProgramInfo.AffiliateId;
                else URL = URL + "?affiliateid=" + ProgramInfo.AffiliateId;
            }
            FileTools.RunFile(URL);
        }
    }
}
