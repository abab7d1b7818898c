/*
 * Builds machine identification strings from hardware-derived text values. Three methods join raw
 * component strings with dashes. Four others turn each component into a short hex group, taking
 * two bytes of the result of WP6RZJql8gZrNhVA9v.XEDoeIU7mj over the component's UTF-16 text. The
 * joiners only decide which getters run and in what order (CPU, disk, MAC, RAM flags). The two
 * memory readers query WMI's Win32_PhysicalMemory class, pick the first module serial that passes
 * their filters, and cache it in static fields so later calls reuse it.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

using gMbYNY2pRyDvXmgBs26;
using dg3ypDAonQcOidMs0w;

namespace gMbYNY2pRyDvXmgBs26
{
	internal sealed partial class ulfxpD2NATeM6xniLw5
	{
		/// <summary>
		/// Joins the selected components in the fixed order CPU, disk, MAC, RAM, using Ll00bQ9lq1,
		/// Km10GsEZXt, q4m0wjMR8U and zU40BxQPKM. All flags false gives "". A dash is skipped only
		/// while the result is still empty, so an empty middle value produces doubled dashes: CPU
		/// "A", disk "" and MAC "M" give "A--M".
		/// </summary>
		internal static string Ex90yEv1fI(bool IncludeCPU, bool IncludeDisk, bool IncludeMACAddress, bool IncludeRAM)
		{
			string strReturn = "";

			if (IncludeCPU == true)
			{
				// Plain assignment is enough here because the CPU part is always the first one
				// written.
				strReturn = Ll00bQ9lq1();
			}
			if (IncludeDisk == true)
			{
				if (strReturn.Length > 0)
				{
					strReturn += ("-");
				}
				strReturn += Km10GsEZXt();
			}
			if (IncludeMACAddress == true)
			{
				if (strReturn.Length > 0)
				{
					strReturn += ("-");
				}
				strReturn += q4m0wjMR8U();
			}
			if (IncludeRAM == true)
			{
				if (strReturn.Length > 0)
				{
					strReturn += ("-");
				}
				strReturn += zU40BxQPKM();
			}

			return strReturn;
		}

		/// <summary>
		/// Same joining rule as Ex90yEv1fI, but it uses YrS06D9H2L, pAY070rTHl and H4D0XHTl17 for
		/// the first three slots and Ll00bQ9lq1 for the RAM flag.
		/// </summary>
		internal static string p020O9wk1j(bool IncludeCPU, bool IncludeDisk, bool IncludeMACAddress, bool IncludeRAM)
		{
			string strReturn = "";

			if (IncludeCPU == true)
			{
				strReturn = YrS06D9H2L();
			}
			if (IncludeDisk == true)
			{
				if (strReturn.Length > 0)
				{
					strReturn += ("-");
				}
				strReturn += pAY070rTHl();
			}
			if (IncludeMACAddress == true)
			{
				if (strReturn.Length > 0)
				{
					strReturn += ("-");
				}
				strReturn += H4D0XHTl17();
			}
			if (IncludeRAM == true)
			{
				if (strReturn.Length > 0)
				{
					strReturn += ("-");
				}
				strReturn += Ll00bQ9lq1();
			}

			return strReturn;
		}

		/// <summary>
		/// Identical to p020O9wk1j except that the RAM slot reads the cached memory serial from
		/// aXj0Ab9kjS.
		/// </summary>
		internal static string NSU0Pq3Zh9(bool IncludeCPU, bool IncludeDisk, bool IncludeMACAddress, bool IncludeRAM)
		{
			string strReturn = "";

			if (IncludeCPU == true)
			{
				strReturn = YrS06D9H2L();
			}
			if (IncludeDisk == true)
			{
				if (strReturn.Length > 0)
				{
					strReturn += ("-");
				}
				strReturn += pAY070rTHl();
			}
			if (IncludeMACAddress == true)
			{
				if (strReturn.Length > 0)
				{
					strReturn += ("-");
				}
				strReturn += H4D0XHTl17();
			}
			if (IncludeRAM == true)
			{
				if (strReturn.Length > 0)
				{
					strReturn += ("-");
				}
				strReturn += aXj0Ab9kjS();
			}

			return strReturn;
		}

		/// <summary>
		/// Produces a dash-separated code made of one two-byte hex group per component slot, then a
		/// final group derived from everything before it. An included component gives bytes 3 and
		/// 11 of the hash of its text. An excluded one hashes the code built so far and reads
		/// slot-specific byte positions, so its group still varies with the earlier groups. With
		/// CPU included the result has the shape "1A2B-3C4D-5E6F-7A8B-9C0D" (24 chars). Without CPU
		/// it starts with "XX-" and is 22 chars.
		/// </summary>
		internal static string XMZ0iYrhB5(bool IncludeCPU, bool IncludeDisk, bool IncludeMACAddress, bool IncludeRAM)
		{
			string strReturn = "";
			// This static switch is process-wide: RSACryptoServiceProvider instances created
			// afterward without explicit CspParameters use the machine key store instead of the
			// user profile store.
			RSACryptoServiceProvider.UseMachineKeyStore = true;

			byte[] cpuHash;
			byte[] diskHash;
			byte[] mixHash;
			byte[] macHash;

			if (IncludeCPU == true)
			{
				cpuHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(YrS06D9H2L()));
				// This method reads byte indexes up to 15, so the hash result must be at least 16
				// bytes long or these lines throw IndexOutOfRangeException.
				strReturn += (cpuHash[3].ToString("X2") + cpuHash[11].ToString("X2") + ("-"));
			}
			else
			{
				// A literal "XX" stands in for the CPU group, so a CPU-less code has a 2-char
				// first group instead of 4.
				strReturn = ("XX" + ("-"));
			}
			if (IncludeDisk == true)
			{
				diskHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(pAY070rTHl()));
				strReturn += (diskHash[3].ToString("X2") + diskHash[11].ToString("X2") + ("-"));
			}
			else
			{
				// Hashes the partial code itself, for example "XX-" when CPU is also excluded, so
				// this group depends only on the groups already written.
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (mixHash[15].ToString("X2") + mixHash[7].ToString("X2") + ("-"));
			}
			if (IncludeMACAddress == true)
			{
				macHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(H4D0XHTl17()));
				strReturn += (macHash[3].ToString("X2") + macHash[11].ToString("X2") + ("-"));
			}
			else
			{
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (mixHash[2].ToString("X2") + mixHash[14].ToString("X2") + ("-"));
			}
			if (IncludeRAM == true)
			{
				// The RAM slot uses the cached serial from AS80Qq5uhm. An empty serial is still
				// hashed as empty input; it does not fall through to the else branch.
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(AS80Qq5uhm()));
				strReturn += (mixHash[3].ToString("X2") + mixHash[11].ToString("X2") + ("-"));
			}
			else
			{
				macHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (macHash[1].ToString("X2") + macHash[9].ToString("X2") + ("-"));
			}

			// The final group has no trailing dash. It hashes the whole string, including all four
			// groups and their dashes, so a change to any earlier group normally changes it as
			// well.
			mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
			strReturn += (mixHash[1].ToString("X2"));
			strReturn += (mixHash[9].ToString("X2"));

			return strReturn;
		}

		/// <summary>
		/// Same algorithm as XMZ0iYrhB5; only the RAM slot source differs (r4N0Rgw4Gl).
		/// </summary>
		internal static string npe0rL19Yc(bool IncludeCPU, bool IncludeDisk, bool IncludeMACAddress, bool IncludeRAM)
		{
			string strReturn = "";
			RSACryptoServiceProvider.UseMachineKeyStore = true;

			byte[] cpuHash;
			byte[] diskHash;
			byte[] mixHash;
			byte[] macHash;

			if (IncludeCPU == true)
			{
				cpuHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(YrS06D9H2L()));
				strReturn += (cpuHash[3].ToString("X2") + cpuHash[11].ToString("X2") + ("-"));
			}
			else
			{
				strReturn = ("XX" + ("-"));
			}
			if (IncludeDisk == true)
			{
				diskHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(pAY070rTHl()));
				strReturn += (diskHash[3].ToString("X2") + diskHash[11].ToString("X2") + ("-"));
			}
			else
			{
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (mixHash[15].ToString("X2") + mixHash[7].ToString("X2") + ("-"));
			}
			if (IncludeMACAddress == true)
			{
				macHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(H4D0XHTl17()));
				strReturn += (macHash[3].ToString("X2") + macHash[11].ToString("X2") + ("-"));
			}
			else
			{
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (mixHash[2].ToString("X2") + mixHash[14].ToString("X2") + ("-"));
			}
			if (IncludeRAM == true)
			{
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(r4N0Rgw4Gl()));
				strReturn += (mixHash[3].ToString("X2") + mixHash[11].ToString("X2") + ("-"));
			}
			else
			{
				macHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (macHash[1].ToString("X2") + macHash[9].ToString("X2") + ("-"));
			}

			mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
			strReturn += (mixHash[1].ToString("X2"));
			strReturn += (mixHash[9].ToString("X2"));

			return strReturn;
		}

		/// <summary>
		/// Same algorithm again, with II50MRJ1uj supplying the RAM slot.
		/// </summary>
		internal static string B7M0auGOK7(bool IncludeCPU, bool IncludeDisk, bool IncludeMACAddress, bool IncludeRAM)
		{
			string strReturn = "";
			RSACryptoServiceProvider.UseMachineKeyStore = true;

			byte[] cpuHash;
			byte[] diskHash;
			byte[] mixHash;
			byte[] macHash;

			if (IncludeCPU == true)
			{
				cpuHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(YrS06D9H2L()));
				strReturn += (cpuHash[3].ToString("X2") + cpuHash[11].ToString("X2") + ("-"));
			}
			else
			{
				strReturn = ("XX" + ("-"));
			}
			if (IncludeDisk == true)
			{
				diskHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(pAY070rTHl()));
				strReturn += (diskHash[3].ToString("X2") + diskHash[11].ToString("X2") + ("-"));
			}
			else
			{
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (mixHash[15].ToString("X2") + mixHash[7].ToString("X2") + ("-"));
			}
			if (IncludeMACAddress == true)
			{
				macHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(H4D0XHTl17()));
				strReturn += (macHash[3].ToString("X2") + macHash[11].ToString("X2") + ("-"));
			}
			else
			{
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (mixHash[2].ToString("X2") + mixHash[14].ToString("X2") + ("-"));
			}
			if (IncludeRAM == true)
			{
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(II50MRJ1uj()));
				strReturn += (mixHash[3].ToString("X2") + mixHash[11].ToString("X2") + ("-"));
			}
			else
			{
				macHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (macHash[1].ToString("X2") + macHash[9].ToString("X2") + ("-"));
			}

			mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
			strReturn += (mixHash[1].ToString("X2"));
			strReturn += (mixHash[9].ToString("X2"));

			return strReturn;
		}

		/// <summary>
		/// Same algorithm again, with hJF05AnV48 supplying the RAM slot.
		/// </summary>
		internal static string dX60qSrDD9(bool IncludeCPU, bool IncludeDisk, bool IncludeMACAddress, bool IncludeRAM)
		{
			string strReturn = "";
			RSACryptoServiceProvider.UseMachineKeyStore = true;

			byte[] cpuHash;
			byte[] diskHash;
			byte[] mixHash;
			byte[] macHash;

			if (IncludeCPU == true)
			{
				cpuHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(YrS06D9H2L()));
				strReturn += (cpuHash[3].ToString("X2") + cpuHash[11].ToString("X2") + ("-"));
			}
			else
			{
				strReturn = ("XX" + ("-"));
			}
			if (IncludeDisk == true)
			{
				diskHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(pAY070rTHl()));
				strReturn += (diskHash[3].ToString("X2") + diskHash[11].ToString("X2") + ("-"));
			}
			else
			{
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (mixHash[15].ToString("X2") + mixHash[7].ToString("X2") + ("-"));
			}
			if (IncludeMACAddress == true)
			{
				macHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(H4D0XHTl17()));
				strReturn += (macHash[3].ToString("X2") + macHash[11].ToString("X2") + ("-"));
			}
			else
			{
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (mixHash[2].ToString("X2") + mixHash[14].ToString("X2") + ("-"));
			}
			if (IncludeRAM == true)
			{
				mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(hJF05AnV48()));
				strReturn += (mixHash[3].ToString("X2") + mixHash[11].ToString("X2") + ("-"));
			}
			else
			{
				macHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
				strReturn += (macHash[1].ToString("X2") + macHash[9].ToString("X2") + ("-"));
			}

			mixHash = WP6RZJql8gZrNhVA9v.XEDoeIU7mj(Encoding.Unicode.GetBytes(strReturn));
			strReturn += (mixHash[1].ToString("X2"));
			strReturn += (mixHash[9].ToString("X2"));

			return strReturn;
		}

		/// <summary>
		/// Reads one memory module serial number and caches it in jrNxDTK8j9, with B5txhX50i7
		/// marking that the lookup has run.
		/// </summary>
		private static string aXj0Ab9kjS()
		{
			if (B5txhX50i7 == false)
			{
				// The flag is set before the query, so a failed or empty lookup is cached as ""
				// and never retried.
				B5txhX50i7 = true;
				try
				{
					String strTemp = String.Empty;
					String[] strVolumeInfo;
					ManagementClass objM_Mc = new ManagementClass(("Win32_PhysicalMemory"));
					ManagementObjectCollection objM_Coll = objM_Mc.GetInstances();
					// Scans modules in WMI enumeration order and keeps the first serial that
					// passes the filters below. If reading a module's properties throws, the inner
					// catch skips that module and moves to the next.
					foreach (ManagementObject objM_Mo in objM_Coll)
					{
						try
						{
							if (strTemp == String.Empty)
							{
								if (objM_Mo.Properties[("SerialNumber")] != null && objM_Mo.Properties[("SerialNumber")].Value != null)
								{
									strTemp = objM_Mo.Properties[("SerialNumber")].Value.ToString();
									// Any serial that contains "Not" (case-sensitive match) is
									// discarded.
									if (strTemp.Length > 0 && strTemp.IndexOf(("Not")) >= 0)
									{
										strTemp = "";
									}
									// Also rejects a module whose CreationClassName contains
									// "UNKNOWN" in any letter case, because the value is
									// upper-cased before the search.
									if (objM_Mo.Properties[("CreationClassName")] != null && objM_Mo.Properties[("CreationClassName")].Value != null && objM_Mo.Properties[("CreationClassName")].Value.ToString().ToUpper().IndexOf("UNKNOWN") >= 0)
									{
										strTemp = "";
									}
									if (objM_Mo.Properties[("DeviceLocator")] != null && objM_Mo.Properties[("DeviceLocator")].Value != null)
									{
										// Modules whose DeviceLocator is exactly DIMM0 or DIMM1
										// are skipped, even when their serial is otherwise valid.
										if (objM_Mo.Properties[("DeviceLocator")].Value.ToString() == ("DIMM0"))
										{
											strTemp = "";
										}
										if (objM_Mo.Properties[("DeviceLocator")].Value.ToString() == ("DIMM1"))
										{
											strTemp = "";
										}
									}
									if (strTemp.Length == 0)
									{
										strTemp = String.Empty;
									}
									else
									{
										// The first accepted serial ends the scan, so later
										// modules never replace it.
										break;
									}
								}
							}
						}
						catch
						{
						}
					}
					if (strTemp == String.Empty)
					{
						strTemp = "";
					}
					jrNxDTK8j9 = strTemp;
					if (jrNxDTK8j9.Length > 0)
					{
						// Keeps only the text after the last backslash, so "A\B\1234" becomes
						// "1234". A serial with no backslash is kept whole.
						strVolumeInfo = jrNxDTK8j9.Split(new char[] { ('\\') });
						jrNxDTK8j9 = strVolumeInfo[strVolumeInfo.Length - 1];
					}
				}
				catch
				{
					// If the WMI query itself fails, for example because the class is unavailable,
					// "" is cached.
					jrNxDTK8j9 = "";
				}
			}

			return jrNxDTK8j9;
		}

		/// <summary>
		/// Same lookup as aXj0Ab9kjS, with its own cache (z6Cxsueyea, flagged by aELxfQRJsp) but
		/// without the CreationClassName filter. The two readers can therefore return different
		/// serials on the same machine.
		/// </summary>
		private static string AS80Qq5uhm()
		{
			if (aELxfQRJsp == false)
			{
				aELxfQRJsp = true;
				try
				{
					String strTemp = String.Empty;
					String[] strVolumeInfo;
					ManagementClass objM_Mc = new ManagementClass(("Win32_PhysicalMemory"));
					ManagementObjectCollection objM_Coll = objM_Mc.GetInstances();
					foreach (ManagementObject objM_Mo in objM_Coll)
					{
						try
						{
							if (strTemp == String.Empty)
							{
								if (objM_Mo.Properties[("SerialNumber")] != null && objM_Mo.Properties[("SerialNumber")].Value != null)
								{
									strTemp = objM_Mo.Properties[("SerialNumber")].Value.ToString();
									if (strTemp.Length > 0 && strTemp.IndexOf(("Not")) >= 0)
									{
										strTemp = "";
									}
									if (objM_Mo.Properties[("DeviceLocator")] != null && objM_Mo.Properties[("DeviceLocator")].Value != null)
									{
										if (objM_Mo.Properties[("DeviceLocator")].Value.ToString() == ("DIMM0"))
										{
											strTemp = "";
										}
										if (objM_Mo.Properties[("DeviceLocator")].Value.ToString() == ("DIMM1"))
										{
											strTemp = "";
										}
									}
									if (strTemp.Length == 0)
									{
										strTemp = String.Empty;
									}
									else
									{
										break;
									}
								}
							}
						}
						catch
						{
						}
					}
					if (strTemp == String.Empty)
					{
						strTemp = "";
					}
					z6Cxsueyea = strTemp;
					if (z6Cxsueyea.Length > 0)
					{
						// Same last-backslash trimming as in aXj0Ab9kjS.
						strVolumeInfo = z6Cxsueyea.Split(new char[] { ('\\') });
						z6Cxsueyea = strVolumeInfo[strVolumeInfo.Length - 1];
					}
				}
				catch
				{
					z6Cxsueyea = "";
				}
			}

			// Every later call returns the cached value, even if the installed memory changes
			// while the process is running.
			return z6Cxsueyea;
		}
	}
}
