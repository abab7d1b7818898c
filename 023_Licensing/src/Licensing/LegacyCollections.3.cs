/*
 * Reads hardware-related identifiers through WMI (System.Management) and keeps each result in a
 * static pair: a flag recording that the read has run and a text field holding what it produced.
 * Every WMI query, class, property and filter string comes from StringResources.StringLookup by
 * number, so the control flow, not any literal, decides behaviour. Several readers share a
 * two-stage pattern: filter the results of one query, take a usable value straight from a kept
 * entry if it has one, or else collect a key from it and look that key up in a second query's
 * results. The composite getters join cached values with a separator string. Each getter does its
 * WMI work only on the first call, and later calls return the cached field even when the first
 * read failed.
 */
using System;
using System.Collections;
using System.Linq;
using System.Management;

namespace Licensing
{
	internal sealed partial class LegacyCollections
	{
		/// <summary>
		/// Runs the two-stage lookup and caches its result in CachedTextC. Stage one keeps entries
		/// from query 2906 that have property 2968 and have property 2854 different from strings
		/// 2884 and 2894. It also drops entries whose property 2810 equals string 2988. The first
		/// kept entry with a usable property 3022 gives the result directly. Otherwise that entry's
		/// property 2968 becomes a key for stage two.
		/// </summary>
		private static string ReadNetworkAdapterSerial()
		{
			if (LegacyCollections.CachedFlagC)
			{
				return LegacyCollections.CachedTextC;
			}
			// The flag is set before the query runs, so an exception or an empty result is never
			// retried.
			LegacyCollections.CachedFlagC = true;
			try
			{
				ArrayList arrayList = new ArrayList();
				ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(StringResources.StringLookup.GetString(2906));
				ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
				foreach (ManagementObject item in managementObjectCollection)
				{
					if (item[StringResources.StringLookup.GetString(2968)] != null && item[StringResources.StringLookup.GetString(2854)] != null && item[StringResources.StringLookup.GetString(2854)].ToString() != StringResources.StringLookup.GetString(2884) && item[StringResources.StringLookup.GetString(2854)].ToString() != StringResources.StringLookup.GetString(2894))
					{
						bool flag = true;
						if (item[StringResources.StringLookup.GetString(2810)] != null && item[StringResources.StringLookup.GetString(2810)].ToString() == StringResources.StringLookup.GetString(2988))
						{
							flag = false;
						}
						if (flag)
						{
							if (item[StringResources.StringLookup.GetString(3022)] != null)
							{
								object obj = item[StringResources.StringLookup.GetString(3022)];
								// A value is usable when it is not blank after trimming and does
								// not start with the control character with code 31. That
								// first-character test is made on the untrimmed text.
								if (obj != null && obj.ToString().Trim() != string.Empty && obj.ToString()[0] != Convert.ToChar(31))
								{
									LegacyCollections.CachedTextC = obj.ToString().Trim();
									return LegacyCollections.CachedTextC;
								}
							}
							arrayList.Add(item[StringResources.StringLookup.GetString(2968)].ToString());
						}
					}
				}
				// Stage two takes the keys in the order they were collected. For each key it scans
				// the results of query 3050 for an entry whose property 3120 equals the key
				// exactly (ordinal, case-sensitive).
				managementObjectSearcher = new ManagementObjectSearcher(StringResources.StringLookup.GetString(3050));
				ManagementObjectCollection managementObjectCollection2 = managementObjectSearcher.Get();
				foreach (string text in arrayList)
				{
					foreach (ManagementObject managementObject in managementObjectCollection2)
					{
						if (managementObject[StringResources.StringLookup.GetString(3120)] == null)
						{
							continue;
						}
						string strB = managementObject[StringResources.StringLookup.GetString(3120)].ToString();
						if (strB == text && managementObject[StringResources.StringLookup.GetString(3022)] != null)
						{
							object obj = managementObject[StringResources.StringLookup.GetString(3022)];
							// This test does not trim, so a value of spaces passes and is stored
							// as an empty string. The break gives up on the current key after its
							// first matching row and moves on to the next key. For example, with
							// keys K1 and K2, if K1's row has an empty value, K2 is tried next.
							if (obj == null || obj.ToString() == string.Empty || obj.ToString()[0] == Convert.ToChar(31))
							{
								break;
							}
							// Unlike stage one, this result is trimmed and then has every
							// occurrence of string 1996 removed. For example, "  AB " becomes "AB"
							// before that removal.
							LegacyCollections.CachedTextC = obj.ToString().Trim().Replace(StringResources.StringLookup.GetString(1996), "");
							return LegacyCollections.CachedTextC;
						}
					}
				}
			}
			catch (Exception)
			{
				LegacyCollections.CachedTextC = "";
			}
			// Reached after an exception or when neither stage finds a usable value. In the
			// no-match case CachedTextC is not written here, so later calls return whatever the
			// field already held.
			return "";
		}

		/// <summary>
		/// Works like ReadNetworkAdapterSerial and caches in CachedTextD, but applies one extra
		/// exclusion to stage-one entries.
		/// </summary>
		private static string ReadPhysicalAdapterSerial()
		{
			if (LegacyCollections.CachedFlagD)
			{
				return LegacyCollections.CachedTextD;
			}
			LegacyCollections.CachedFlagD = true;
			try
			{
				ArrayList arrayList = new ArrayList();
				ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(StringResources.StringLookup.GetString(2906));
				ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
				foreach (ManagementObject item in managementObjectCollection)
				{
					if (item[StringResources.StringLookup.GetString(2968)] != null && item[StringResources.StringLookup.GetString(2854)] != null && item[StringResources.StringLookup.GetString(2854)].ToString() != StringResources.StringLookup.GetString(2884) && item[StringResources.StringLookup.GetString(2854)].ToString() != StringResources.StringLookup.GetString(2894))
					{
						bool flag = true;
						if (item[StringResources.StringLookup.GetString(2810)] != null && item[StringResources.StringLookup.GetString(2810)].ToString() == StringResources.StringLookup.GetString(2988))
						{
							flag = false;
						}
						// Property 2810 is uppercased before the containment checks. Any entry
						// whose property contains string 3130 or 3154 is excluded from both
						// stages. The match ignores the property's case only if those two lookup
						// strings are uppercase themselves.
						if (flag && item[StringResources.StringLookup.GetString(2810)] != null)
						{
							string text = item[StringResources.StringLookup.GetString(2810)].ToString().ToUpper();
							if (text.IndexOf(StringResources.StringLookup.GetString(3130)) >= 0 || text.IndexOf(StringResources.StringLookup.GetString(3154)) >= 0)
							{
								flag = false;
							}
						}
						if (flag)
						{
							if (item[StringResources.StringLookup.GetString(3022)] != null)
							{
								object obj = item[StringResources.StringLookup.GetString(3022)];
								if (obj != null && obj.ToString().Trim() != string.Empty && obj.ToString()[0] != Convert.ToChar(31))
								{
									LegacyCollections.CachedTextD = obj.ToString().Trim();
									return LegacyCollections.CachedTextD;
								}
							}
							arrayList.Add(item[StringResources.StringLookup.GetString(2968)].ToString());
						}
					}
				}
				managementObjectSearcher = new ManagementObjectSearcher(StringResources.StringLookup.GetString(3050));
				ManagementObjectCollection managementObjectCollection2 = managementObjectSearcher.Get();
				foreach (string text2 in arrayList)
				{
					foreach (ManagementObject managementObject in managementObjectCollection2)
					{
						if (managementObject[StringResources.StringLookup.GetString(3120)] == null)
						{
							continue;
						}
						string strB = managementObject[StringResources.StringLookup.GetString(3120)].ToString();
						if (strB == text2 && managementObject[StringResources.StringLookup.GetString(3022)] != null)
						{
							object obj = managementObject[StringResources.StringLookup.GetString(3022)];
							if (obj == null || obj.ToString() == string.Empty || obj.ToString()[0] == Convert.ToChar(31))
							{
								break;
							}
							LegacyCollections.CachedTextD = obj.ToString().Trim().Replace(StringResources.StringLookup.GetString(1996), "");
							return LegacyCollections.CachedTextD;
						}
					}
				}
			}
			catch (Exception)
			{
				LegacyCollections.CachedTextD = "";
			}
			return "";
		}

		/// <summary>
		/// Calls DiskSerialReader.GetDiskSerialNumber at most once. If that call throws, the method
		/// caches lookup string 3176 rather than an empty string, so a failure here produces that
		/// fixed text instead of "".
		/// </summary>
		private static string GetFallbackId()
		{
			if (!LegacyCollections.CachedFlagE)
			{
				LegacyCollections.CachedFlagE = true;
				try
				{
					LegacyCollections.CachedTextE = LegacyCollections.DiskSerialReader.GetDiskSerialNumber();
				}
				catch (Exception)
				{
					LegacyCollections.CachedTextE = StringResources.StringLookup.GetString(3176);
				}
			}
			return LegacyCollections.CachedTextE;
		}

		/// <summary>
		/// Runs the two-stage lookup without the property-2810 filter and without any direct return
		/// in stage one. Every entry that passes the 2968/2854 test contributes a key. The result
		/// is only trimmed, with no removal of string 1996, and is cached in CachedTextF.
		/// </summary>
		private static string ReadDiskSerial()
		{
			if (LegacyCollections.CachedFlagF)
			{
				return LegacyCollections.CachedTextF;
			}
			LegacyCollections.CachedFlagF = true;
			try
			{
				ArrayList arrayList = new ArrayList();
				ManagementObjectCollection managementObjectCollection = new ManagementObjectSearcher(StringResources.StringLookup.GetString(2906)).Get();
				foreach (ManagementObject item in managementObjectCollection)
				{
					if (item[StringResources.StringLookup.GetString(2968)] != null && item[StringResources.StringLookup.GetString(2854)] != null && item[StringResources.StringLookup.GetString(2854)].ToString() != StringResources.StringLookup.GetString(2884) && item[StringResources.StringLookup.GetString(2854)].ToString() != StringResources.StringLookup.GetString(2894))
					{
						arrayList.Add(item[StringResources.StringLookup.GetString(2968)].ToString());
					}
				}
				ManagementObjectCollection managementObjectCollection2 = new ManagementObjectSearcher(StringResources.StringLookup.GetString(3050)).Get();
				foreach (string text in arrayList)
				{
					foreach (ManagementObject managementObject in managementObjectCollection2)
					{
						if (managementObject[StringResources.StringLookup.GetString(3120)] == null)
						{
							continue;
						}
						string strB = managementObject[StringResources.StringLookup.GetString(3120)].ToString();
						// A row that does not match, or has no property 3022, is skipped with
						// continue. The break below happens only after a matching row with an
						// unusable value, and it moves on to the next key.
						if (strB != text || managementObject[StringResources.StringLookup.GetString(3022)] == null)
						{
							continue;
						}
						object obj = managementObject[StringResources.StringLookup.GetString(3022)];
						if (obj != null && obj.ToString() != string.Empty && obj.ToString()[0] != Convert.ToChar(31))
						{
							LegacyCollections.CachedTextF = obj.ToString().Trim();
							return LegacyCollections.CachedTextF;
						}
						break;
					}
				}
			}
			catch (Exception)
			{
				LegacyCollections.CachedTextF = "";
			}
			return "";
		}

		/// <summary>
		/// Returns property 2610 from the first instance whose value is non-empty. It first tries
		/// query 3210 through ManagementObjectSearcher. Only if that whole attempt throws does it
		/// enumerate instances of class 2670 through ManagementClass instead.
		/// </summary>
		private static string GetProcessorId()
		{
			if (!LegacyCollections.CachedFlagG)
			{
				string value = string.Empty;
				try
				{
					ManagementObjectCollection objects = new ManagementObjectSearcher(StringResources.StringLookup.GetString(3210)).Get();
					foreach (ManagementObject item in objects.OfType<ManagementObject>())
					{
						if (value == string.Empty)
						{
							try
							{
								// If the property is null, ToString throws a
								// NullReferenceException. That is caught below and the loop moves
								// to the next item, so one bad instance does not end the scan.
								value = item[StringResources.StringLookup.GetString(2610)].ToString();
								if (value.Length == 0)
								{
									value = string.Empty;
									continue;
								}
								break;
							}
							catch (Exception)
							{
								continue;
							}
						}
						break;
					}
					// On this path the cache is written only when the search finished without
					// throwing. The fallback path writes at its own assignment, and if both paths
					// throw, CachedTextG keeps its earlier value.
					LegacyCollections.CachedTextG = value;
				}
				catch (Exception)
				{
					try
					{
						value = string.Empty;
						ManagementClass managementClass = new ManagementClass(StringResources.StringLookup.GetString(2670));
						ManagementObjectCollection instances = managementClass.GetInstances();
						foreach (ManagementObject item2 in instances)
						{
							if (value == string.Empty)
							{
								try
								{
									value = item2.Properties[StringResources.StringLookup.GetString(2610)].Value.ToString();
									if (value.Length == 0)
									{
										value = string.Empty;
										continue;
									}
									break;
								}
								catch (Exception)
								{
									continue;
								}
							}
							break;
						}
						LegacyCollections.CachedTextG = value;
					}
					catch (Exception)
					{
					}
				}
				// The flag is set after both attempts, so a failed or empty read is final for the
				// process.
				LegacyCollections.CachedFlagG = true;
			}
			if (LegacyCollections.CachedTextG == string.Empty)
			{
				LegacyCollections.CachedTextG = "";
			}
			return LegacyCollections.CachedTextG;
		}

		/// <summary>
		/// Enumerates instances of class 3292 and takes property 3022 from the first instance where
		/// that value is non-empty. An exception on one instance skips to the next, and an
		/// exception from the enumeration leaves the value empty.
		/// </summary>
		private static string GetBaseboardSerial()
		{
			if (!LegacyCollections.CachedFlagH)
			{
				string value = string.Empty;
				try
				{
					if (value == string.Empty)
					{
						ManagementClass managementClass = new ManagementClass(StringResources.StringLookup.GetString(3292));
						ManagementObjectCollection instances = managementClass.GetInstances();
						foreach (ManagementObject item in instances)
						{
							if (value == string.Empty)
							{
								try
								{
									string text = item.Properties[StringResources.StringLookup.GetString(3022)].Value.ToString();
									value = text;
									if (value.Length == 0)
									{
										value = string.Empty;
										continue;
									}
									break;
								}
								catch (Exception)
								{
									continue;
								}
							}
							break;
						}
					}
				}
				catch (Exception)
				{
				}
				// An empty value is cached too, so a baseboard read that found nothing is not
				// repeated.
				LegacyCollections.CachedTextH = value;
				LegacyCollections.CachedFlagH = true;
			}
			if (LegacyCollections.CachedTextH == string.Empty)
			{
				LegacyCollections.CachedTextH = "";
			}
			return LegacyCollections.CachedTextH;
		}

		/// <summary>
		/// Enumerates instances of class 3334 and takes property 3426 from the first instance whose
		/// property 3404 is present and true. Every occurrence of string 3450 is removed from that
		/// value. If property 3404 is not a boolean, the cast throws and that instance is skipped.
		/// The result is cached in CachedTextI under the flag lJExme0MJd.
		/// </summary>
		private static string GetMacAddress()
		{
			if (!LegacyCollections.lJExme0MJd)
			{
				try
				{
					string str = string.Empty;
					ManagementClass managementClass = new ManagementClass(StringResources.StringLookup.GetString(3334));
					ManagementObjectCollection instances = managementClass.GetInstances();
					foreach (ManagementObject item in instances)
					{
						// This stops the scan at the first non-empty value. An empty 3426 value
						// leaves str empty, so the scan continues with the next instance.
						if (str != string.Empty)
						{
							break;
						}
						try
						{
							if (item[StringResources.StringLookup.GetString(3404)] != null && (bool)item[StringResources.StringLookup.GetString(3404)] && item[StringResources.StringLookup.GetString(3426)] != null)
							{
								str = item[StringResources.StringLookup.GetString(3426)].ToString();
								str = str.Replace(StringResources.StringLookup.GetString(3450), "");
							}
						}
						catch (Exception)
						{
						}
					}
					LegacyCollections.CachedTextI = str;
				}
				catch (Exception)
				{
				}
				LegacyCollections.lJExme0MJd = true;
			}
			if (LegacyCollections.CachedTextI == string.Empty)
			{
				LegacyCollections.CachedTextI = "";
			}
			return LegacyCollections.CachedTextI;
		}

		/// <summary>
		/// Asks MacAddressProvider.GetMacAddress first and caches its answer unchanged when it is
		/// non-empty. Only a zero-length answer falls back to the WMI scan of class 3334. Unlike
		/// GetMacAddress, that scan uppercases the value before removing string 3450, and it
		/// requires the value to be non-empty before accepting it.
		/// </summary>
		private static string GetMacAddressUpper()
		{
			if (!LegacyCollections.CachedFlagJ)
			{
				try
				{
					string text = LegacyCollections.MacAddressProvider.GetMacAddress();
					if (text.Length == 0)
					{
						text = string.Empty;
						ManagementClass managementClass = new ManagementClass(StringResources.StringLookup.GetString(3334));
						ManagementObjectCollection instances = managementClass.GetInstances();
						foreach (ManagementObject item in instances)
						{
							if (text != string.Empty)
							{
								break;
							}
							try
							{
								if (item[StringResources.StringLookup.GetString(3404)] != null && (bool)item[StringResources.StringLookup.GetString(3404)] && item[StringResources.StringLookup.GetString(3426)] != null && item[StringResources.StringLookup.GetString(3426)].ToString().Length > 0)
								{
									text = item[StringResources.StringLookup.GetString(3426)].ToString().ToUpper();
									text = text.Replace(StringResources.StringLookup.GetString(3450), "");
								}
							}
							catch (Exception)
							{
							}
						}
					}
					LegacyCollections.CachedTextJ = text;
				}
				catch (Exception)
				{
				}
				LegacyCollections.CachedFlagJ = true;
			}
			if (LegacyCollections.CachedTextJ == string.Empty)
			{
				LegacyCollections.CachedTextJ = "";
			}
			return LegacyCollections.CachedTextJ;
		}

		/// <summary>
		/// Joins the cached UUID and identifying number with separator 2704. Empty parts are still
		/// joined, so a UUID "A" with an empty number gives "A" followed by the separator.
		/// </summary>
		private static string GetCombinedId()
		{
			if (!LegacyCollections.CachedFlagK)
			{
				try
				{
					LegacyCollections.CachedTextK = LegacyCollections.GetSystemUuid() + StringResources.StringLookup.GetString(2704) + LegacyCollections.GetSystemIdentifyingNumber();
				}
				catch (Exception)
				{
				}
				LegacyCollections.CachedFlagK = true;
			}
			if (LegacyCollections.CachedTextK == string.Empty)
			{
				LegacyCollections.CachedTextK = "";
			}
			return LegacyCollections.CachedTextK;
		}

		/// <summary>
		/// Joins UUID, identifying number and serial number with separator 2704 between each pair.
		/// Both separators are always present, so the parts keep fixed positions. For example, "A",
		/// "" and "C" give "A", separator, separator, "C".
		/// </summary>
		private static string GetCompositeId()
		{
			if (!LegacyCollections.CachedFlagL)
			{
				try
				{
					LegacyCollections.CachedTextL = LegacyCollections.GetSystemUuid() + StringResources.StringLookup.GetString(2704) + LegacyCollections.GetSystemIdentifyingNumber() + StringResources.StringLookup.GetString(2704) + LegacyCollections.GetSystemSerialNumber();
				}
				catch (Exception)
				{
				}
				LegacyCollections.CachedFlagL = true;
			}
			if (LegacyCollections.CachedTextL == string.Empty)
			{
				LegacyCollections.CachedTextL = "";
			}
			return LegacyCollections.CachedTextL;
		}

		/// <summary>
		/// Calls ReadSystemUuid only once. That reader catches every exception itself, so the flag
		/// is always set after the first call.
		/// </summary>
		private static string GetSystemUuid()
		{
			if (!LegacyCollections.CachedFlagM)
			{
				LegacyCollections.CachedTextM = LegacyCollections.ReadSystemUuid();
				LegacyCollections.CachedFlagM = true;
			}
			return LegacyCollections.CachedTextM;
		}

		/// <summary>
		/// Enumerates instances of class 2440 and returns property 3456 from the first instance
		/// where it is non-null and non-empty. It returns "" when there is none or when the
		/// enumeration throws.
		/// </summary>
		private static string ReadSystemUuid()
		{
			try
			{
				string value = string.Empty;
				ManagementClass managementClass = new ManagementClass(StringResources.StringLookup.GetString(2440));
				ManagementObjectCollection instances = managementClass.GetInstances();
				foreach (ManagementObject item in instances)
				{
					try
					{
						// The value == string.Empty test keeps a later instance from overwriting a
						// value already found, although the break below normally ends the loop
						// first.
						if (item.Properties[StringResources.StringLookup.GetString(3456)] != null && item.Properties[StringResources.StringLookup.GetString(3456)].Value != null && value == string.Empty)
						{
							value = item.Properties[StringResources.StringLookup.GetString(3456)].Value.ToString();
							if (value.Length == 0)
							{
								value = string.Empty;
								continue;
							}
							break;
						}
					}
					catch (Exception)
					{
					}
				}
				if (value == string.Empty)
				{
					value = "";
				}
				return value;
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Same lazy pattern as GetSystemUuid, caching the reader's result in CachedTextN.
		/// </summary>
		private static string GetSystemIdentifyingNumber()
		{
			if (!LegacyCollections.CachedFlagN)
			{
				LegacyCollections.CachedTextN = LegacyCollections.ReadSystemIdentifyingNumber();
				LegacyCollections.CachedFlagN = true;
			}
			return LegacyCollections.CachedTextN;
		}

		/// <summary>
		/// Scans class 2440 again, separately from the UUID read, and returns the first non-empty
		/// property 2356. Exceptions for one instance are ignored, and an exception from the
		/// enumeration returns "".
		/// </summary>
		private static string ReadSystemIdentifyingNumber()
		{
			try
			{
				string value = string.Empty;
				ManagementClass managementClass = new ManagementClass(StringResources.StringLookup.GetString(2440));
				ManagementObjectCollection instances = managementClass.GetInstances();
				foreach (ManagementObject item in instances)
				{
					try
					{
						if (value == string.Empty && item.Properties[StringResources.StringLookup.GetString(2356)] != null && item.Properties[StringResources.StringLookup.GetString(2356)].Value != null)
						{
							value = item.Properties[StringResources.StringLookup.GetString(2356)].Value.ToString();
							if (value.Length == 0)
							{
								value = string.Empty;
								continue;
							}
							break;
						}
					}
					catch (Exception)
					{
					}
				}
				if (value == string.Empty)
				{
					value = "";
				}
				return value;
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Same lazy pattern, caching in CachedTextO. It is called only from GetCompositeId among
		/// the methods shown here.
		/// </summary>
		private static string GetSystemSerialNumber()
		{
			if (!LegacyCollections.CachedFlagO)
			{
				LegacyCollections.CachedTextO = LegacyCollections.ReadSystemSerialNumber();
				LegacyCollections.CachedFlagO = true;
			}
			return LegacyCollections.CachedTextO;
		}

		/// <summary>
		/// Scans class 2440 again and returns the first non-empty property 3022, the same property
		/// name the baseboard and adapter readers use. Per-instance exceptions are ignored, and an
		/// enumeration failure returns "".
		/// </summary>
		private static string ReadSystemSerialNumber()
		{
			try
			{
				string value = string.Empty;
				ManagementClass managementClass = new ManagementClass(StringResources.StringLookup.GetString(2440));
				ManagementObjectCollection instances = managementClass.GetInstances();
				foreach (ManagementObject item in instances)
				{
					try
					{
						if (value == string.Empty && item.Properties[StringResources.StringLookup.GetString(3022)] != null && item.Properties[StringResources.StringLookup.GetString(3022)].Value != null)
						{
							value = item.Properties[StringResources.StringLookup.GetString(3022)].Value.ToString();
							if (value.Length == 0)
							{
								value = string.Empty;
								continue;
							}
							break;
						}
					}
					catch (Exception)
					{
					}
				}
				if (value == string.Empty)
				{
					value = "";
				}
				return value;
			}
			catch (Exception)
			{
				return "";
			}
		}
	}
}
