/*
 * Collects hardware-derived identity strings through WMI queries and caches each one in a static
 * field paired with a bool flag; the WMI work runs only while the flag is false, and the first
 * call sets it. Every query text, class name and property key comes from
 * WP6RZJql8gZrNhVA9v.L3hoFlcqP6, so this code only fixes the filtering, ordering and fallback
 * logic. The three disk methods share a two-pass search: first filter instances of one query and
 * return a usable value at once, otherwise collect identifiers and look them up in a second query.
 * The board methods build on cached manufacturer, product and serial readers. Exceptions are
 * swallowed, so failure shows up as an empty string or whatever the cache field already holds.
 */
using System;
using System.Collections;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using dg3ypDAonQcOidMs0w;

namespace gMbYNY2pRyDvXmgBs26
{
	internal sealed partial class ulfxpD2NATeM6xniLw5
	{
		/// <summary>
		/// Two-pass lookup. Pass one returns the first instance's value that is usable: present,
		/// not blank after trimming, and not starting with control character 31. An instance that
		/// passes the filters but has no usable value adds its identifier key to a list instead.
		/// Pass two looks those identifiers up in a second query and returns the first usable value
		/// found there. Later calls return the cached field without querying again.
		/// </summary>
		private static string GetFixedDiskSerial()
		{
			if (yN9xdCoDO9)
			{
				return lduxWxXktM;
			}
			// The flag is set before any WMI work, so a call that throws or finds nothing still
			// counts as done, and later calls return the cache field unchanged.
			yN9xdCoDO9 = true;
			try
			{
				ArrayList arrayList = new ArrayList();
				ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161752));
				foreach (ManagementObject item in managementObjectSearcher.Get())
				{
					// An instance is a candidate only if it has the identifier key and a second
					// property that is present and equal to neither of two excluded values.
					if (item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161814)] != null && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161700)] != null && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161700)].ToString() != dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161730) && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161700)].ToString() != dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161740))
					{
						bool flag = true;
						// A third property equal to one specific value disqualifies the instance,
						// even when it has a usable value.
						if (item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161656)] != null && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161656)].ToString() == dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161834))
						{
							flag = false;
						}
						if (flag)
						{
							if (item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)] != null)
							{
								object obj = item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)];
								// The emptiness test uses the trimmed text, but the
								// control-character test looks at the untrimmed first character,
								// so a value with leading spaces before character 31 still passes.
								if (obj != null && obj.ToString().Trim() != string.Empty && obj.ToString()[0] != Convert.ToChar(31))
								{
									lduxWxXktM = obj.ToString().Trim();
									return lduxWxXktM;
								}
							}
							// Only candidates without a usable direct value are queued, in query
							// order, for the second pass.
							arrayList.Add(item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161814)].ToString());
						}
					}
				}
				// The second query's collection is fetched once and re-enumerated for every queued
				// identifier.
				managementObjectSearcher = new ManagementObjectSearcher(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161896));
				ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
				foreach (string item2 in arrayList)
				{
					foreach (ManagementObject item3 in managementObjectCollection)
					{
						if (item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161966)] != null)
						{
							string text = item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161966)].ToString();
							// The first instance whose key matches the queued identifier and has a
							// value decides the outcome for that identifier; instances without a
							// value are skipped.
							if (text == item2 && item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)] != null)
							{
								object obj2 = item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)];
								if (obj2 == null || obj2.ToString() == string.Empty || obj2.ToString()[0] == Convert.ToChar(31))
								{
									// An unusable value ends the search for this identifier only,
									// and the outer loop moves on to the next queued one. Unlike
									// pass one, the empty check here is on the untrimmed text.
									break;
								}
								// Values found in pass two are trimmed and also have every
								// occurrence of one decoded substring removed, which pass-one
								// values do not.
								lduxWxXktM = obj2.ToString().Trim().Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(39924), "");
								return lduxWxXktM;
							}
						}
					}
				}
			}
			catch
			{
				// Any exception caches an empty string, so every later call also returns empty.
				lduxWxXktM = "";
			}
			return "";
		}

		/// <summary>
		/// Same two-pass search and caching as GetFixedDiskSerial, with its own flag and field. The
		/// difference is that a candidate is also rejected when its third property, upper-cased,
		/// contains either of two decoded substrings.
		/// </summary>
		private static string GetFilteredDiskSerial()
		{
			if (CWVxCZSMiA)
			{
				return bOIxnTlBZM;
			}
			CWVxCZSMiA = true;
			try
			{
				ArrayList arrayList = new ArrayList();
				ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161752));
				foreach (ManagementObject item in managementObjectSearcher.Get())
				{
					if (item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161814)] != null && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161700)] != null && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161700)].ToString() != dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161730) && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161700)].ToString() != dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161740))
					{
						bool flag = true;
						if (item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161656)] != null && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161656)].ToString() == dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161834))
						{
							flag = false;
						}
						// The substring check runs only if the instance is still a candidate and
						// the property exists. Upper-casing first makes the match independent of
						// the reported case, provided the search strings are upper case.
						if (flag && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161656)] != null)
						{
							string text = item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161656)].ToString().ToUpper();
							if (text.IndexOf(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161976)) >= 0 || text.IndexOf(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162000)) >= 0)
							{
								flag = false;
							}
						}
						if (flag)
						{
							if (item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)] != null)
							{
								object obj = item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)];
								if (obj != null && obj.ToString().Trim() != string.Empty && obj.ToString()[0] != Convert.ToChar(31))
								{
									bOIxnTlBZM = obj.ToString().Trim();
									return bOIxnTlBZM;
								}
							}
							arrayList.Add(item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161814)].ToString());
						}
					}
				}
				managementObjectSearcher = new ManagementObjectSearcher(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161896));
				ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
				foreach (string item2 in arrayList)
				{
					foreach (ManagementObject item3 in managementObjectCollection)
					{
						if (item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161966)] != null)
						{
							string text2 = item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161966)].ToString();
							if (text2 == item2 && item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)] != null)
							{
								object obj2 = item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)];
								if (obj2 == null || obj2.ToString() == string.Empty || obj2.ToString()[0] == Convert.ToChar(31))
								{
									break;
								}
								bOIxnTlBZM = obj2.ToString().Trim().Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(39924), "");
								return bOIxnTlBZM;
							}
						}
					}
				}
			}
			catch
			{
				bOIxnTlBZM = "";
			}
			return "";
		}

		/// <summary>
		/// Asks LkPPMe21lq05gMNIwyJ.YLOprDBPdU for the value and caches it. If that call throws, a
		/// fixed decoded string is cached instead, so this method itself never returns the
		/// exception.
		/// </summary>
		private static string GetExternalIdentifier()
		{
			if (!d8AxeNrgaN)
			{
				d8AxeNrgaN = true;
				try
				{
					qAHxLuCQkX = LkPPMe21lq05gMNIwyJ.YLOprDBPdU();
				}
				catch
				{
					qAHxLuCQkX = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162022);
				}
			}
			return qAHxLuCQkX;
		}

		/// <summary>
		/// A looser variant of the disk search. Pass one applies only the identifier and
		/// excluded-value filters and queues every candidate, never reading a value directly. Pass
		/// two returns the first usable value, trimmed but without the substring removal used by
		/// the other two disk methods.
		/// </summary>
		private static string GetAnyDiskSerial()
		{
			if (I0ExltfCwa)
			{
				return dXjxjPlLiu;
			}
			I0ExltfCwa = true;
			try
			{
				ArrayList arrayList = new ArrayList();
				ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161752));
				foreach (ManagementObject item in managementObjectSearcher.Get())
				{
					if (item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161814)] != null && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161700)] != null && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161700)].ToString() != dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161730) && item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161700)].ToString() != dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161740))
					{
						arrayList.Add(item[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161814)].ToString());
					}
				}
				managementObjectSearcher = new ManagementObjectSearcher(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161896));
				ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
				foreach (string item2 in arrayList)
				{
					foreach (ManagementObject item3 in managementObjectCollection)
					{
						if (item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161966)] != null && item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161966)].ToString() == item2 && item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)] != null)
						{
							object obj = item3[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)];
							if (obj != null && obj.ToString() != string.Empty && obj.ToString()[0] != Convert.ToChar(31))
							{
								dXjxjPlLiu = obj.ToString().Trim();
								return dXjxjPlLiu;
							}
							// Once a matching instance with a value is found, an unusable value
							// stops the scan for this identifier, just as in the other disk
							// methods.
							break;
						}
					}
				}
			}
			catch
			{
				dXjxjPlLiu = "";
			}
			return "";
		}

		/// <summary>
		/// Reads one property from the instances of a searcher query and keeps the first non-empty
		/// result. If building or running that query throws, a ManagementClass enumeration over a
		/// decoded class name is tried instead. Unlike the disk methods, the flag is set only after
		/// both attempts, because their exceptions are caught inside.
		/// </summary>
		private static string GetProcessorId()
		{
			if (!BGLxKwwm97)
			{
				try
				{
					string text = string.Empty;
					_ = string.Empty;
					ManagementObjectCollection instances = new ManagementObjectSearcher(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162056)).Get();
					foreach (ManagementObject managementObject in Enumerable.OfType<ManagementObject>(instances))
					{
						if (!(text == string.Empty))
						{
							continue;
						}
						try
						{
							// A missing property makes ToString throw; the per-instance catch
							// skips that instance so that later ones can still supply the value.
							text = managementObject[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161468)].ToString();
							if (text.Length == 0)
							{
								text = string.Empty;
								continue;
							}
							break;
						}
						catch
						{
							continue;
						}
					}
					// If every instance failed or was empty, the cache holds an empty string
					// rather than staying unset.
					dk6xuLkChm = text;
				}
				catch
				{
					try
					{
						string text2 = string.Empty;
						_ = string.Empty;
						ManagementClass managementClass = new ManagementClass(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161516));
						ManagementObjectCollection instances2 = managementClass.GetInstances();
						foreach (ManagementObject item in instances2)
						{
							if (!(text2 == string.Empty))
							{
								continue;
							}
							try
							{
								text2 = item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161468)].Value.ToString();
								if (text2.Length == 0)
								{
									text2 = string.Empty;
									continue;
								}
								break;
							}
							catch
							{
								continue;
							}
						}
						// This assignment is reached only when the fallback enumeration completes.
						// If the fallback throws too, the field keeps its earlier value.
						dk6xuLkChm = text2;
					}
					catch
					{
					}
				}
				BGLxKwwm97 = true;
			}
			if (dk6xuLkChm == string.Empty)
			{
				dk6xuLkChm = "";
			}
			return dk6xuLkChm;
		}

		/// <summary>
		/// Takes the first non-empty value of a property of a decoded WMI class. That property key
		/// is the same one the disk methods read their serial values from. A failure anywhere
		/// leaves an empty string cached.
		/// </summary>
		private static string GetBiosSerial()
		{
			if (!XDwx485p8s)
			{
				string text = string.Empty;
				try
				{
					if (text == string.Empty)
					{
						ManagementClass managementClass = new ManagementClass(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162138));
						ManagementObjectCollection instances = managementClass.GetInstances();
						foreach (ManagementObject item in instances)
						{
							if (!(text == string.Empty))
							{
								continue;
							}
							try
							{
								// Reading Value.ToString throws when the property or its value is
								// missing; the catch skips to the next instance.
								string text2 = (text = item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)].Value.ToString());
								if (text.Length == 0)
								{
									text = string.Empty;
									continue;
								}
								break;
							}
							catch
							{
								continue;
							}
						}
					}
				}
				catch
				{
				}
				jlXx1drSjW = text;
				XDwx485p8s = true;
			}
			if (jlXx1drSjW == string.Empty)
			{
				jlXx1drSjW = "";
			}
			return jlXx1drSjW;
		}

		/// <summary>
		/// Returns the address of the first instance whose boolean property is true and whose
		/// address property is present, with every occurrence of one decoded substring removed.
		/// </summary>
		private static string GetAdapterAddress()
		{
			if (!lJExme0MJd)
			{
				try
				{
					string text = string.Empty;
					ManagementClass managementClass = new ManagementClass(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162180));
					ManagementObjectCollection instances = managementClass.GetInstances();
					foreach (ManagementObject instance in instances)
					{
						// The loop ends as soon as a non-empty address is held. If removing the
						// substring leaves the address empty, scanning continues with the next
						// instance.
						if (!(text == string.Empty))
						{
							break;
						}
						try
						{
							// The cast to bool throws if the property holds another type; the
							// empty catch treats that instance as unusable.
							if (instance[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162250)] != null && (bool)instance[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162250)] && instance[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162272)] != null)
							{
								text = instance[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162272)].ToString();
								text = text.Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(1160), "");
							}
						}
						catch
						{
						}
					}
					sknxV1fCtN = text;
				}
				catch
				{
				}
				lJExme0MJd = true;
			}
			if (sknxV1fCtN == string.Empty)
			{
				sknxV1fCtN = "";
			}
			return sknxV1fCtN;
		}

		/// <summary>
		/// Prefers the string returned by htUcdl2LL3aNYxqBnQh.SoTpenvUap and uses it exactly as
		/// returned. Only when that string is empty does it fall back to the same adapter scan as
		/// GetAdapterAddress.
		/// </summary>
		private static string GetPreferredAdapterAddress()
		{
			if (!bCFxFSBMlQ)
			{
				try
				{
					string strDrive = htUcdl2LL3aNYxqBnQh.SoTpenvUap();
					// A null result would throw here; the outer catch then leaves the cache field
					// unchanged while still setting the flag.
					if (strDrive.Length == 0)
					{
						strDrive = string.Empty;
						ManagementClass managementClass = new ManagementClass(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162180));
						ManagementObjectCollection instances = managementClass.GetInstances();
						foreach (ManagementObject instance in instances)
						{
							if (!(strDrive == string.Empty))
							{
								break;
							}
							try
							{
								// Unlike GetAdapterAddress, this scan requires the address to be
								// non-empty before taking it.
								if (instance[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162250)] != null && (bool)instance[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162250)] && instance[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162272)] != null && instance[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162272)].ToString().Length > 0)
								{
									// Upper-casing happens before the substring removal, so a
									// fallback address differs in case from GetAdapterAddress's
									// result for the same adapter.
									strDrive = instance[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162272)].ToString().ToUpper();
									strDrive = strDrive.Replace(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(1160), "");
								}
							}
							catch
							{
							}
						}
					}
					urqxvGV7As = strDrive;
				}
				catch
				{
				}
				bCFxFSBMlQ = true;
			}
			if (urqxvGV7As == string.Empty)
			{
				urqxvGV7As = "";
			}
			return urqxvGV7As;
		}

		/// <summary>
		/// Joins the cached manufacturer and product with a decoded separator. With manufacturer
		/// "M" and product "P", the result is "M", then the separator, then "P"; an empty part
		/// still leaves the separator in place.
		/// </summary>
		private static string GetBoardName()
		{
			if (!WDOxthsJ2j)
			{
				try
				{
					VmsxYPHqpE = GetBoardManufacturer() + dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161550) + GetBoardProduct();
				}
				catch
				{
				}
				WDOxthsJ2j = true;
			}
			if (VmsxYPHqpE == string.Empty)
			{
				VmsxYPHqpE = "";
			}
			return VmsxYPHqpE;
		}

		private static string GetBoardIdentity()
		{
			if (!lckxOm2WkX)
			{
				try
				{
					// Adds the board serial as a third part after a second copy of the same
					// separator.
					X1Wxy6IiCY = string.Concat(GetBoardManufacturer(), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161550), GetBoardProduct(), dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161550), GetBoardSerial());
				}
				catch
				{
				}
				lckxOm2WkX = true;
			}
			if (X1Wxy6IiCY == string.Empty)
			{
				X1Wxy6IiCY = "";
			}
			return X1Wxy6IiCY;
		}

		/// <summary>
		/// Caches the result of ReadBoardManufacturer, so the name and identity builders query WMI
		/// only once for this value.
		/// </summary>
		private static string GetBoardManufacturer()
		{
			if (!WkOxiMBwab)
			{
				BACxPbf37y = ReadBoardManufacturer();
				WkOxiMBwab = true;
			}
			return BACxPbf37y;
		}

		/// <summary>
		/// Enumerates a decoded board class and returns the first non-empty value of one property.
		/// Errors on single instances are skipped, and any other failure returns an empty string.
		/// </summary>
		private static string ReadBoardManufacturer()
		{
			try
			{
				string text = string.Empty;
				_ = string.Empty;
				ManagementClass managementClass = new ManagementClass(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161298));
				ManagementObjectCollection instances = managementClass.GetInstances();
				foreach (ManagementObject item in instances)
				{
					try
					{
						// The text-is-empty test sits last here but first in the product and
						// serial readers; both orders only skip instances once a value has been
						// taken.
						if (item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162296)] != null && item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162296)].Value != null && text == string.Empty)
						{
							text = item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(162296)].Value.ToString();
							if (text.Length == 0)
							{
								text = string.Empty;
								continue;
							}
							break;
						}
					}
					catch
					{
					}
				}
				if (text == string.Empty)
				{
					text = "";
				}
				return text.ToString();
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Caching wrapper around ReadBoardProduct, in the same pattern as GetBoardManufacturer.
		/// </summary>
		private static string GetBoardProduct()
		{
			if (!sOpxaqhgHy)
			{
				jlWxrOATeb = ReadBoardProduct();
				sOpxaqhgHy = true;
			}
			return jlWxrOATeb;
		}

		/// <summary>
		/// Same scan of the same WMI class as ReadBoardManufacturer, but for a different property.
		/// </summary>
		private static string ReadBoardProduct()
		{
			try
			{
				string text = string.Empty;
				_ = string.Empty;
				ManagementClass managementClass = new ManagementClass(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161298));
				ManagementObjectCollection instances = managementClass.GetInstances();
				foreach (ManagementObject item in instances)
				{
					try
					{
						if (text == string.Empty && item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214)] != null && item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214)].Value != null)
						{
							text = item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214)].Value.ToString();
							if (text.Length == 0)
							{
								text = string.Empty;
								continue;
							}
							break;
						}
					}
					catch
					{
					}
				}
				if (text == string.Empty)
				{
					text = "";
				}
				return text;
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Caching wrapper around ReadBoardSerial, which GetBoardIdentity uses as its third part.
		/// </summary>
		private static string GetBoardSerial()
		{
			if (!J6KxAfc2AN)
			{
				FTQxqh9ouV = ReadBoardSerial();
				J6KxAfc2AN = true;
			}
			return FTQxqh9ouV;
		}

		/// <summary>
		/// Same class scan again, reading the property key the disk and BIOS methods also use for
		/// their serial values.
		/// </summary>
		private static string ReadBoardSerial()
		{
			try
			{
				string text = string.Empty;
				_ = string.Empty;
				ManagementClass managementClass = new ManagementClass(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161298));
				ManagementObjectCollection instances = managementClass.GetInstances();
				foreach (ManagementObject item in instances)
				{
					try
					{
						if (text == string.Empty && item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)] != null && item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)].Value != null)
						{
							text = item.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161868)].Value.ToString();
							if (text.Length == 0)
							{
								text = string.Empty;
								continue;
							}
							break;
						}
					}
					catch
					{
					}
				}
				if (text == string.Empty)
				{
					text = "";
				}
				return text;
			}
			catch
			{
				return "";
			}
		}
	}
}
