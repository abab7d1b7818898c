/*
 * Installs a Visual Studio extension package for Visual Studio 2012 through 2022. Each CanInstall
 * property passes on the matching VisualStudio detection flag. Each Install method builds a
 * package path beside the running executable and hands it to FileTools.RunFile. The Install
 * methods do not check CanInstall themselves, so the caller decides whether to call them.
 */
using System;
using TORTALIX.General;

namespace TORTALIX.DiffApp
{
	public class VSAddIn
	{
		#region Private methods

		/// <summary>
		/// The package is looked for in the folder of the running executable, e.g. Version "2022"
		/// gives TORTALIXDiffVS2022.vsix there.
		/// </summary>
		private static string InstallerFileName(string Version)
		{
			// The version text sits between the prefix and the extension, so an empty string gives
			// TORTALIXDiffVS.vsix.
			return FileTools.CombinePath(FileTools.GetFilePath(SystemInfo.ApplicationExe), "TORTALIXDiffVS" + Version + ".vsix");
		}
		#endregion

		#region Public properties

		/// <summary>
		/// These properties only read detection flags and do not check whether the package file
		/// exists.
		/// </summary>
		public static bool CanInstall2012
		{
			get { return VisualStudio.Installed2012; }
		}
		public static bool CanInstall2013
		{
			get { return VisualStudio.Installed2013; }
		}
		public static bool CanInstall2015
		{
			get { return VisualStudio.Installed2015; }
		}
		public static bool CanInstall2017
		{
			get { return VisualStudio.Installed2017; }
		}
		public static bool CanInstall2019
		{
			get { return VisualStudio.Installed2019; }
		}
		public static bool CanInstall2022
		{
			get { return VisualStudio.Installed2022; } 
		}
		#endregion

		#region Public methods

		public static void Install2012()
		{
			// 2012, 2013 and 2015 all run the package with no version suffix, TORTALIXDiffVS.vsix.
			FileTools.RunFile(InstallerFileName(string.Empty));
		}
		public static void Install2013()
		{
			FileTools.RunFile(InstallerFileName(string.Empty));
		}
		public static void Install2015()
		{
			FileTools.RunFile(InstallerFileName(string.Empty));
		}
		public static void Install2017()
		{
			FileTools.RunFile(InstallerFileName("2017"));
		}
		public static void Install2019()
		{
			FileTools.RunFile(InstallerFileName("2017"));
		}
		public static void Install2022()
		{
			FileTools.RunFile(InstallerFileName("2022"));
		}
		#endregion
	}
}
