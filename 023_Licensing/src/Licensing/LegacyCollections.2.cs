/*
 * Builds machine-identifying strings from four source methods, each one selected by its own
 * boolean flag. The JoinSources methods concatenate the raw source strings in a fixed order. The
 * HashDigits methods instead pass each source through StringLookup.XEDoeIU7mj and keep two of the
 * resulting bytes as formatted text; for a disabled flag they use the text built so far.
 * ReadDeviceId and ReadVolumeId query WMI instances on their first call and keep the chosen value
 * in static cache fields shared by every later call. All separators and format strings come from
 * StringLookup.L3hoFlcqP6, so changing a lookup id changes every generated string.
 */
using StringResources;
using System;
using System.Management;
using System.Text;
using System.Security.Cryptography;

namespace Licensing
{
    sealed partial class LegacyCollections
    {
        #region Internal Methods
        /// <summary>
        /// Appends the outputs of Ll00bQ9lq1, Km10GsEZXt, q4m0wjMR8U and zU40BxQPKM in that fixed
        /// order, each only when its flag is set. If all four flags are false, the result is an
        /// empty string, and reordering the blocks changes the result for the same flags.
        /// </summary>
        internal static string JoinSourcesPrimary(bool e, bool o, bool x, bool y)
        {
            // Starts empty so that the first selected source gets no leading separator.
            string z = "";
            
            if (e == true)
            {
                z = Ll00bQ9lq1();
            }

            if (o == true)
            {
                // The separator test looks at what has been accumulated, not at the value about to
                // be appended. With e and o set, an empty Ll00bQ9lq1 result means Km10GsEZXt is
                // appended with no separator. An empty Km10GsEZXt after a non-empty first part
                // leaves a trailing separator.
                if (z.Length > 0)
                {
                    z += StringLookup.L3hoFlcqP6(2704);
                }

                z += Km10GsEZXt();
            }

            if (x == true)
            {
                if (z.Length > 0)
                {
                    z += StringLookup.L3hoFlcqP6(2704);
                }

                z += q4m0wjMR8U();
            }

            if (y == true)
            {
                if (z.Length > 0)
                {
                    z += StringLookup.L3hoFlcqP6(2704);
                }

                z += zU40BxQPKM();
            }

            return z;
        }

        /// <summary>
        /// Uses the same joining rule as JoinSourcesPrimary, but over YrS06D9H2L, pAY070rTHl and
        /// H4D0XHTl17. Ll00bQ9lq1 sits in the fourth position here rather than the first.
        /// </summary>
        internal static string JoinSourcesSecondary(bool e, bool o, bool x, bool y)
        {
            string z = "";

            if (e == true)
            {
                z = YrS06D9H2L();
            }

            if (o == true)
            {
                if (z.Length > 0)
                {
                    z += StringLookup.L3hoFlcqP6(2704);
                }

                z += pAY070rTHl();
            }

            if (x == true)
            {
                if (z.Length > 0)
                {
                    z += StringLookup.L3hoFlcqP6(2704);
                }

                z += H4D0XHTl17();
            }

            if (y == true)
            {
                if (z.Length > 0)
                {
                    z += StringLookup.L3hoFlcqP6(2704);
                }

                z += Ll00bQ9lq1();
            }

            return z;
        }

        /// <summary>
        /// Identical to JoinSourcesSecondary except that the fourth flag selects ReadDeviceId. That
        /// value may be empty when the WMI lookup failed, which leaves a trailing separator if
        /// earlier parts exist.
        /// </summary>
        internal static string JoinSourcesTertiary(bool e, bool o, bool x, bool y)
        {
            string z = "";

            if (e == true)
            {
                z = YrS06D9H2L();
            }

            if (o == true)
            {
                if (z.Length > 0)
                {
                    z += StringLookup.L3hoFlcqP6(2704);
                }

                z += pAY070rTHl();
            }

            if (x == true)
            {
                if (z.Length > 0)
                {
                    z += StringLookup.L3hoFlcqP6(2704);
                }

                z += H4D0XHTl17();
            }

            if (y == true)
            {
                if (z.Length > 0)
                {
                    z += StringLookup.L3hoFlcqP6(2704);
                }

                // ReadDeviceId queries WMI only on its first call; every later call here reuses
                // the cached value.
                z += ReadDeviceId();
            }

            return z;
        }

        /// <summary>
        /// Produces four groups and then a closing pair. Each group is two bytes from
        /// StringLookup.XEDoeIU7mj, formatted with lookup 2710 and followed by separator 2704. When
        /// a flag is set, the bytes come from that source's UTF-16 text; otherwise they come from
        /// the string accumulated so far. So a disabled source still contributes a group, and each
        /// later group depends on the earlier ones. The fourth flag selects ReadVolumeId.
        /// </summary>
        internal static string HashDigitsA(bool e, bool o, bool x, bool y)
        {
            string z = "";
            // Sets a process-wide static flag so that RSA providers created from here on use the
            // machine key store instead of the user profile store. It is set before any XEDoeIU7mj
            // call in this method.
            RSACryptoServiceProvider.UseMachineKeyStore = true;
            byte[] aa;

            if (e == true)
            {
                // Encoding.Unicode yields UTF-16 little-endian bytes of the source text; bytes 3
                // and 11 of the returned array are kept.
                aa = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(YrS06D9H2L()));
                z += aa[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += aa[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                // With the first flag off, the string starts from lookup 2718 rather than from
                // bytes. No separator is added at this point, so the next group joins it directly.
                z = StringLookup.L3hoFlcqP6(2718);
            }

            byte[] ab, ac;

            if (o == true)
            {
                ab = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(pAY070rTHl()));
                z += ab[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ab[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                // For a disabled source, the bytes come from the text built so far, using indices
                // 15 and 7. This requires the returned array to have at least 16 elements.
                ac = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ac[15].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ac[7].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] ad, ae;

            if (x == true)
            {
                ad = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(H4D0XHTl17()));
                z += ad[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ad[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                // This fallback uses indices 2 and 14, which differ from the indices of the other
                // fallbacks, and hashes a longer z than the previous stage did.
                ae = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ae[2].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ae[14].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] af, ag;

            if (y == true)
            {
                // ReadVolumeId returns cached WMI data, or an empty string when no suitable
                // instance was found. Even an empty value is encoded and passed to XEDoeIU7mj, so
                // this group is still produced.
                af = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(ReadVolumeId()));
                z += af[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += af[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                ag = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ag[1].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ag[9].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            // The closing pair is taken from the whole accumulated string with no trailing
            // separator, so the result always ends in two formatted bytes. Example with only e
            // set: one group from YrS06D9H2L, three fallback groups each derived from the text
            // before it, then this pair.
            byte[] ah = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
            z += ah[1].ToString(StringLookup.L3hoFlcqP6(2710));
            z += ah[9].ToString(StringLookup.L3hoFlcqP6(2710));

            return z;
        }

        /// <summary>
        /// Follows the same steps and indices as HashDigitsA; only the fourth flag's source
        /// differs, r4N0Rgw4Gl instead of ReadVolumeId. With the fourth flag off, both methods run
        /// the same computation.
        /// </summary>
        internal static string HashDigitsB(bool e, bool o, bool x, bool y)
        {
            string z = "";
            RSACryptoServiceProvider.UseMachineKeyStore = true;
            byte[] aa;

            if (e == true)
            {
                aa = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(YrS06D9H2L()));
                z += aa[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += aa[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                z = StringLookup.L3hoFlcqP6(2718);
            }

            byte[] ab, ac;

            if (o == true)
            {
                ab = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(pAY070rTHl()));
                z += ab[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ab[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                ac = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ac[15].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ac[7].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] ad, ae;

            if (x == true)
            {
                ad = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(H4D0XHTl17()));
                z += ad[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ad[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                ae = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ae[2].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ae[14].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] af, ag;

            if (y == true)
            {
                af = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(r4N0Rgw4Gl()));
                z += af[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += af[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                ag = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ag[1].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ag[9].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] ah = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
            z += ah[1].ToString(StringLookup.L3hoFlcqP6(2710));
            z += ah[9].ToString(StringLookup.L3hoFlcqP6(2710));

            return z;
        }

        /// <summary>
        /// Another copy of the HashDigitsA steps, whose fourth source is II50MRJ1uj.
        /// </summary>
        internal static string HashDigitsC(bool e, bool o, bool x, bool y)
        {
            string z = "";
            RSACryptoServiceProvider.UseMachineKeyStore = true;
            byte[] aa;

            if (e == true)
            {
                aa = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(YrS06D9H2L()));
                z += aa[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += aa[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                z = StringLookup.L3hoFlcqP6(2718);
            }

            byte[] ab, ac;

            if (o == true)
            {
                ab = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(pAY070rTHl()));
                z += ab[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ab[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                ac = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ac[15].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ac[7].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] ad, ae;

            if (x == true)
            {
                ad = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(H4D0XHTl17()));
                z += ad[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ad[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                ae = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ae[2].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ae[14].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] af, ag;

            if (y == true)
            {
                af = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(II50MRJ1uj()));
                z += af[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += af[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                ag = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ag[1].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ag[9].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] ah = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
            z += ah[1].ToString(StringLookup.L3hoFlcqP6(2710));
            z += ah[9].ToString(StringLookup.L3hoFlcqP6(2710));

            return z;
        }

        /// <summary>
        /// Another copy of the HashDigitsA steps, whose fourth source is hJF05AnV48.
        /// </summary>
        internal static string HashDigitsD(bool e, bool o, bool x, bool y)
        {
            string z = "";
            RSACryptoServiceProvider.UseMachineKeyStore = true;
            byte[] aa;

            if (e == true)
            {
                aa = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(YrS06D9H2L()));
                z += aa[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += aa[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                z = StringLookup.L3hoFlcqP6(2718);
            }

            byte[] ab, ac;

            if (o == true)
            {
                ab = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(pAY070rTHl()));
                z += ab[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ab[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                ac = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ac[15].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ac[7].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] ad, ae;

            if (x == true)
            {
                ad = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(H4D0XHTl17()));
                z += ad[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ad[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                ae = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ae[2].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ae[14].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] af, ag;

            if (y == true)
            {
                af = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(hJF05AnV48()));
                z += af[3].ToString(StringLookup.L3hoFlcqP6(2710));
                z += af[11].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }
            else
            {
                ag = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
                z += ag[1].ToString(StringLookup.L3hoFlcqP6(2710));
                z += ag[9].ToString(StringLookup.L3hoFlcqP6(2710)) + StringLookup.L3hoFlcqP6(2704);
            }

            byte[] ah = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(z));
            z += ah[1].ToString(StringLookup.L3hoFlcqP6(2710));
            z += ah[9].ToString(StringLookup.L3hoFlcqP6(2710));

            return z;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns property 2766 of the first instance of WMI class 2732 that passes the filters,
        /// cut down to the text after its last backslash. The loaded flag is set before querying,
        /// so a failed or empty lookup caches an empty string. Later calls return that empty string
        /// without trying again.
        /// </summary>
        private static string ReadDeviceId()
        {
            if (deviceIdLoaded == false)
            {
                deviceIdLoaded = true;
                
                try
                {
                    string e = string.Empty;
                    // GetInstances enumerates every instance of the class. An exception from the
                    // query itself reaches the outer handler.
                    ManagementClass x = new ManagementClass(StringLookup.L3hoFlcqP6(2732));
                    ManagementObjectCollection y = x.GetInstances();

                    foreach (ManagementObject z in y)
                    {
                        // This is a per-instance handler: an exception while reading one
                        // instance's properties skips that instance, and the loop continues with
                        // the next.
                        try
                        {
                            // An instance is only considered while no value has been accepted. A
                            // rejected value is reset to empty, so the next instance gets its
                            // turn.
                            if (e == string.Empty && z.Properties[StringLookup.L3hoFlcqP6(2766)] != null && z.Properties[StringLookup.L3hoFlcqP6(2766)].Value != null)
                            {
                                e = z.Properties[StringLookup.L3hoFlcqP6(2766)].Value.ToString();

                                // Rejects a value that contains lookup text 2792.
                                if (e.Length > 0 && e.IndexOf(StringLookup.L3hoFlcqP6(2792)) >= 0)
                                {
                                    e = "";
                                }

                                // Rejects the instance when property 2810, uppercased, contains
                                // lookup 2832. ReadVolumeId lacks this check, so the two methods
                                // can settle on different instances.
                                if (z.Properties[StringLookup.L3hoFlcqP6(2810)] != null && z.Properties[StringLookup.L3hoFlcqP6(2810)].Value != null && z.Properties[StringLookup.L3hoFlcqP6(2810)].Value.ToString().ToUpper().IndexOf(StringLookup.L3hoFlcqP6(2832)) >= 0)
                                {
                                    e = "";
                                }

                                // Rejects the instance when property 2854 exactly equals lookup
                                // 2884 or 2894; string == compares ordinally and case-sensitively.
                                if (z.Properties[StringLookup.L3hoFlcqP6(2854)] != null && z.Properties[StringLookup.L3hoFlcqP6(2854)].Value != null)
                                {
                                    if (z.Properties[StringLookup.L3hoFlcqP6(2854)].Value.ToString() == StringLookup.L3hoFlcqP6(2884))
                                    {
                                        e = "";
                                    }

                                    if (z.Properties[StringLookup.L3hoFlcqP6(2854)].Value.ToString() == StringLookup.L3hoFlcqP6(2894))
                                    {
                                        e = "";
                                    }
                                }

                                if (e.Length == 0)
                                {
                                    e = string.Empty;
                                }
                                else
                                {
                                    // The first accepted value ends the scan, so the enumeration
                                    // order decides which value is kept when several instances
                                    // qualify.
                                    break;
                                }
                            }
                        }
                        catch { }
                    }
                    
                    if (e == string.Empty)
                    {
                        // Throwing here routes the no-match case into the outer catch, which
                        // caches an empty string.
                        throw new Exception();
                    }

                    deviceIdCache = e;

                    if (deviceIdCache.Length > 0)
                    {
                        // Keeps only the final backslash-separated segment. For example, A\B\C
                        // becomes C, and a value with no backslash is kept whole.
                        string[] gngw = deviceIdCache.Split('\\');
                        deviceIdCache = gngw[gngw.Length - 1];
                    }
                }
                catch
                {
                    // Any failure, including the no-match throw, leaves an empty cache, which
                    // JoinSourcesTertiary appends as it is.
                    deviceIdCache = "";
                }
            }

            return deviceIdCache;
        }

        /// <summary>
        /// Uses the same query and caching pattern as ReadDeviceId, over the same class and
        /// property, but with its own flag and cache fields. It has no property 2810 check.
        /// </summary>
        private static string ReadVolumeId()
        {
            if (volumeIdLoaded == false)
            {
                // The flag is set before the query, as in ReadDeviceId, so later calls return the
                // cache even after a failure.
                volumeIdLoaded = true;

                try
                {
                    string e = string.Empty;
                    ManagementClass x = new ManagementClass(StringLookup.L3hoFlcqP6(2732));
                    ManagementObjectCollection y = x.GetInstances();

                    foreach (ManagementObject z in y)
                    {
                        try
                        {
                            if (e == string.Empty && z.Properties[StringLookup.L3hoFlcqP6(2766)] != null && z.Properties[StringLookup.L3hoFlcqP6(2766)].Value != null)
                            {
                                e = z.Properties[StringLookup.L3hoFlcqP6(2766)].Value.ToString();

                                if (e.Length > 0 && e.IndexOf(StringLookup.L3hoFlcqP6(2792)) >= 0)
                                {
                                    e = "";
                                }

                                if (z.Properties[StringLookup.L3hoFlcqP6(2854)] != null && z.Properties[StringLookup.L3hoFlcqP6(2854)].Value != null)
                                {
                                    if (z.Properties[StringLookup.L3hoFlcqP6(2854)].Value.ToString() == StringLookup.L3hoFlcqP6(2884))
                                    {
                                        e = "";
                                    }

                                    if (z.Properties[StringLookup.L3hoFlcqP6(2854)].Value.ToString() == StringLookup.L3hoFlcqP6(2894))
                                    {
                                        e = "";
                                    }
                                }

                                if (e.Length == 0)
                                {
                                    e = string.Empty;
                                }
                                else
                                {
                                    // Stops at the first instance whose value survives the 2792
                                    // and 2854 checks.
                                    break;
                                }
                            }
                        }
                        catch { }
                    }
                    
                    if (e == string.Empty)
                    {
                        // With no qualifying instance, control jumps to the catch below, which
                        // caches an empty string.
                        throw new Exception();
                    }

                    volumeIdCache = e;

                    if (volumeIdCache.Length > 0)
                    {
                        string[] gngw = volumeIdCache.Split('\\');
                        // Applies the same last-segment reduction as ReadDeviceId.
                        volumeIdCache = gngw[gngw.Length - 1];
                    }
                }
                catch
                {
                    // After a failed lookup HashDigitsA still hashes this empty string, so its
                    // fourth group is always present.
                    volumeIdCache = "";
                }
            }

            return volumeIdCache;
        }
        #endregion
    }
}
