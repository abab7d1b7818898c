/*
 * Reports whether the current user's registry holds the Delphi 7.0 key under Borland.
 */
using System;
using Microsoft.Win32;

namespace TORTALIX.General
{
	public static class Delphi
	{
		public static Boolean Installed7
		{
			get
			{
				using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(@"Software\Borland\Delphi\7.0"))
				{
					return Key != null;
				}
			}
		}
	}
}
