/*
 * Creates Windows shortcut (.lnk) files by filling a COM shell link object with a description,
 * target path and arguments, then saving it through its IPersistFile interface.
 */
using System;

namespace TORTALIX.General
{
    public static class ShortCutLink
    {
        public static void Create(string Target, string TargetParameters, string Description, string ShortcutDirPath)
        {
            var Shortcut = (IShellLink)new ShellLink();
            Shortcut.SetDescription(Description);
            Shortcut.SetPath(Target);
            Shortcut.SetArguments(TargetParameters);

            var shortcutFile = (System.Runtime.InteropServices.ComTypes.IPersistFile)Shortcut;
            // The file is named after Description plus ".lnk" in the given folder, so Description
            // must be usable as a file name.
            shortcutFile.Save(FileTools.CombinePath(new string[] { ShortcutDirPath, Description + ".lnk" }), false);
        }

        public static void CreateDesktop(string Target, string TargetParameters, string Description)
        {
            Create(Target, TargetParameters, Description, Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
        }
    }
}
