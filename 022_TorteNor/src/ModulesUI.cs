/*
 * Shows the licensing prompts for restricted features. In FreeEditionPrompts, each method shows a
 * yes/no confirmation and calls Sales.BuyNow only when Prompt.Confirm returns true, so pressing No
 * lets the caller carry on. In ModulesUI, each *AllowedOrShowError method reads a flag on
 * LorneTor.Modules, shows an information prompt through ShowError when the flag is off, and
 * returns the flag so callers can stop with one check.
 */
using TORTALIX.Company;
using TORTALIX.WinControls;
using System;
using System.Linq;

namespace TorteNor
{
    /// <summary>
    /// None of these methods pass the user's choice back, so the caller must stop the restricted
    /// action itself after calling one.
    /// </summary>
    public static class FreeEditionPrompts
    {
        /// <summary>
        /// Shown in place of a command line that the free edition may not run.
        /// </summary>
        public const string FreeEditionModeMessage = "Licesense Required: Please purchase a license to perform tasks from the command line.";

        public static void MaxItemsExceeded()
        {
            if (TORTALIX.WinControls.Prompt.Confirm("The free edition does not allow the performance or changing of this action more than once." + Environment.NewLine + Environment.NewLine + "Would you like to learn more about the licensed edition?" + Environment.NewLine + Environment.NewLine + "Press Yes to go to our website to learn more about the licensed edition.\r\nPress No to continue using the free edition."))
            {
                Sales.BuyNow();
            }
        }
        public static void UnlicensedLocation()
        {
            if (TORTALIX.WinControls.Prompt.Confirm("Licesense Required: Please purchase a license to use this function." + Environment.NewLine + Environment.NewLine + "Press Yes to go to our website to learn more about the licensed edition.\r\nPress No to continue using the free edition."))
            {
                Sales.BuyNow();
            }
        }
        /// <summary>
        /// Shows the same text as UnlicensedLocation; only the method name differs.
        /// </summary>
        public static void Sheduler()
        {
            if (TORTALIX.WinControls.Prompt.Confirm("Licesense Required: Please purchase a license to use this function." + Environment.NewLine + Environment.NewLine + "Press Yes to go to our website to learn more about the licensed edition.\r\nPress No to continue using the free edition."))
            {
                Sales.BuyNow();
            }
        }
        /// <summary>
        /// Shares its first sentence with FreeEditionModeMessage, but adds the Yes/No choice and
        /// the purchase path.
        /// </summary>
        public static void CommandLine()
        {
            if (TORTALIX.WinControls.Prompt.Confirm("Licesense Required: Please purchase a license to perform tasks from the command line." + Environment.NewLine + Environment.NewLine + "Press Yes to go to our website to learn more about the licensed edition.\r\nPress No to continue using the free edition."))
            {
                Sales.BuyNow();
            }
        }
        public static void MutipleSyncPairs()
        {
            if (TORTALIX.WinControls.Prompt.Confirm("Licesense Required: Please purchase a license to use multiple sync pairs." + Environment.NewLine + Environment.NewLine + "Press Yes to go to our website to learn more about the licensed edition.\r\nPress No to continue using the free edition."))
            {
                Sales.BuyNow();
            }
        }
    }
    public class ModulesUI
    {
        /// <summary>
        /// Same text that CacheAllowedOrShowError passes to ShowError, so both name the feature the
        /// same way.
        /// </summary>
        public const string CachingDescription = "Last Synced Caching";

        /// <summary>
        /// Returns true when the module is licensed; otherwise the error prompt is shown before
        /// returning false, so a caller can write if (!TransformsAllowedOrShowError()) return;
        /// without a message of its own.
        /// </summary>
        public static bool TransformsAllowedOrShowError()
        {
            if (!LorneTor.Modules.TransformsAllowed)
            {
                ShowError("Transforms");
                return false;
            }
            return true;
        }
        public static bool SpecialAttentionAllowedOrShowError()
        {
            if (!LorneTor.Modules.SpecialAttentionAllowed)
            {
                ShowError("Special Attention");
                return false;
            }
            return true;
        }
        public static bool CacheAllowedOrShowError()
        {
            if (!LorneTor.Modules.CacheAllowed)
            {
                ShowError("Last Synced Caching");
                return false;
            }
            return true;
        }
        /// <summary>
        /// FeatureName is inserted unchanged, e.g. "Transforms" gives "A license to the Transforms
        /// module is required..."; MultiDriveLocationForm passes a longer phrase starting "Licensed
        /// feature: ".
        /// </summary>
        public static void ShowError(string FeatureName)
        {
            TORTALIX.WinControls.Prompt.Info("A license to the " + FeatureName + " module is required to perform this task" + Environment.NewLine + Environment.NewLine + "Please contact support for more information");
        }
    }
}
