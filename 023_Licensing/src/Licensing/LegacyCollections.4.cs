/*
 * Reduces several machine sources to short codes, builds a grouped license key, and checks
 * signatures with a hand-written RSA class built on BigNumber. HardwareIdentity.CollectHardwareIds
 * fills the shared seed fields and the macAddresses and hardwareIds lists once per process,
 * guarded by the static initialized flag. BuildLicenseKey builds its key once and caches it in
 * CachedLicenseKey. CustomRsa holds its key parts as BigNumber values loaded by FromXmlString or
 * ImportParameters. VerifyData and VerifySignature run the public operation and then check the
 * layout of the decoded block. The BigNumber constructors shown here allocate or copy the word
 * array that backs a value.
 */
using System;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using StringLookup = StringResources.StringLookup;

namespace Licensing
{
    internal sealed partial class LegacyCollections
    {
        internal partial class HardwareIdentity
        {
            /// <summary>
            /// Every code here is made the same way. The source string is encoded as Unicode bytes
            /// and passed to StringLookup.XEDoeIU7mj. Bytes 3 and 11 of the result are each
            /// formatted with L3hoFlcqP6(2710), joined and upper-cased. XEDoeIU7mj must therefore
            /// return at least 12 bytes. Both lists keep each code only once.
            /// </summary>
            public static void CollectHardwareIds()
            {
                if (initialized)
                {
                    return;
                }

                // The flag is set before any work, so every later call returns at once, even after
                // a run that threw part way or found nothing.
                initialized = true;

                // The two seeds are computed outside any try block, so an exception from
                // YrS06D9H2L or H4D0XHTl17 leaves the method, with the flag already set.
                byte[] firstHash = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(YrS06D9H2L()));
                firstSeed = firstHash[3].ToString(StringLookup.L3hoFlcqP6(2710));
                firstSeed += firstHash[11].ToString(StringLookup.L3hoFlcqP6(2710));
                firstSeed = firstSeed.ToUpper();

                byte[] secondHash = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(H4D0XHTl17()));
                secondSeed = secondHash[3].ToString(StringLookup.L3hoFlcqP6(2710));
                secondSeed += secondHash[11].ToString(StringLookup.L3hoFlcqP6(2710));
                secondSeed = secondSeed.ToUpper();

                try
                {
                    // The address from htUcdl2LL3aNYxqBnQh.SoTpenvUap counts only if it is exactly
                    // 12 characters and differs from L3hoFlcqP6(3552). Any failure is swallowed,
                    // so adapter enumeration below still runs.
                    string address = htUcdl2LL3aNYxqBnQh.SoTpenvUap();
                    if (address != null && address.Length == 12 && address != StringLookup.L3hoFlcqP6(3552))
                    {
                        byte[] addressHash = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(address));
                        string addressId = addressHash[3].ToString(StringLookup.L3hoFlcqP6(2710));
                        addressId += addressHash[11].ToString(StringLookup.L3hoFlcqP6(2710));
                        addressId = addressId.ToUpper();
                        // Two different addresses whose bytes 3 and 11 agree reduce to the same
                        // code, and only one entry is kept.
                        if (!macAddresses.Contains(addressId))
                        {
                            macAddresses.Add(addressId);
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // Property L3hoFlcqP6(3426) of each instance is upper-cased and has
                    // L3hoFlcqP6(3450) removed before the 12-character test. A value written with
                    // separators can therefore still pass.
                    ManagementClass adapterClass = new ManagementClass(StringLookup.L3hoFlcqP6(3334));
                    ManagementObjectCollection adapters = adapterClass.GetInstances();
                    foreach (ManagementObject adapter in adapters)
                    {
                        // This try wraps each adapter on its own, so one failing adapter does not
                        // stop the loop. The outer try covers class creation and enumeration.
                        try
                        {
                            if (adapter[StringLookup.L3hoFlcqP6(3426)] != null)
                            {
                                string address = adapter[StringLookup.L3hoFlcqP6(3426)].ToString().ToUpper().Replace(
                                    StringLookup.L3hoFlcqP6(3450), "");
                                if (address.Length == 12 && address != StringLookup.L3hoFlcqP6(3552))
                                {
                                    byte[] addressHash = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(address));

                                    string addressId = addressHash[3].ToString(StringLookup.L3hoFlcqP6(2710));
                                    addressId += addressHash[11].ToString(StringLookup.L3hoFlcqP6(2710));
                                    addressId = addressId.ToUpper();
                                    if (!macAddresses.Contains(addressId))
                                    {
                                        macAddresses.Add(addressId);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                // The three derived IDs and both searches share this try. If r4N0Rgw4Gl throws,
                // the volume ID, the third ID and the searches are all skipped, while codes added
                // earlier stay in the lists.
                try
                {
                    byte[] firstIdHash = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(r4N0Rgw4Gl()));
                    string firstId = firstIdHash[3].ToString(StringLookup.L3hoFlcqP6(2710));
                    firstId += firstIdHash[11].ToString(StringLookup.L3hoFlcqP6(2710));
                    firstId = firstId.ToUpper();
                    if (!hardwareIds.Contains(firstId))
                    {
                        hardwareIds.Add(firstId);
                    }

                    byte[] volumeIdHash = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(ReadVolumeId()));
                    string volumeId = volumeIdHash[3].ToString(StringLookup.L3hoFlcqP6(2710));
                    volumeId += volumeIdHash[11].ToString(StringLookup.L3hoFlcqP6(2710));
                    volumeId = volumeId.ToUpper();
                    if (!hardwareIds.Contains(volumeId))
                    {
                        hardwareIds.Add(volumeId);
                    }

                    byte[] thirdIdHash = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(II50MRJ1uj()));
                    string thirdId = thirdIdHash[3].ToString(StringLookup.L3hoFlcqP6(2710));
                    thirdId += thirdIdHash[11].ToString(StringLookup.L3hoFlcqP6(2710));
                    thirdId = thirdId.ToUpper();
                    if (!hardwareIds.Contains(thirdId))
                    {
                        hardwareIds.Add(thirdId);
                    }

                    try
                    {
                        // An object is kept only if property 2968 is set and property 2854 is set
                        // and differs from both 2884 and 2894. Property 2810 equal to 2988 then
                        // excludes it.
                        ManagementObjectSearcher searcher = new ManagementObjectSearcher(StringLookup.L3hoFlcqP6(2906));
                        foreach (ManagementObject managementObject in searcher.Get())
                        {
                            if (managementObject[StringLookup.L3hoFlcqP6(2968)] != null
                                && managementObject[StringLookup.L3hoFlcqP6(2854)] != null
                                && managementObject[StringLookup.L3hoFlcqP6(2854)].ToString() != StringLookup.L3hoFlcqP6(2884)
                                && managementObject[StringLookup.L3hoFlcqP6(2854)].ToString() != StringLookup.L3hoFlcqP6(2894))
                            {
                                bool bHardwareDevice = true;
                                if (managementObject[StringLookup.L3hoFlcqP6(2810)] != null
                                    && managementObject[StringLookup.L3hoFlcqP6(2810)].ToString() == StringLookup.L3hoFlcqP6(2988))
                                {
                                    bHardwareDevice = false;
                                }

                                if (bHardwareDevice
                                    && managementObject[StringLookup.L3hoFlcqP6(3022)] != null)
                                {
                                    object objPhysicalAddress = managementObject[StringLookup.L3hoFlcqP6(3022)];
                                    // The value must be non-blank after Trim and must not start
                                    // with char code 31. The first-character test looks at the
                                    // untrimmed string.
                                    if (objPhysicalAddress != null
                                        && objPhysicalAddress.ToString().Trim() != string.Empty
                                        && objPhysicalAddress.ToString()[0] != Convert.ToChar(31))
                                    {
                                        string physicalId = objPhysicalAddress.ToString().Trim();
                                        if (physicalId.Length > 0)
                                        {
                                            byte[] physicalHash = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(physicalId));
                                            physicalId = physicalHash[3].ToString(StringLookup.L3hoFlcqP6(2710));
                                            physicalId += physicalHash[11].ToString(StringLookup.L3hoFlcqP6(2710));
                                            physicalId = physicalId.ToUpper();
                                            if (!hardwareIds.Contains(physicalId))
                                            {
                                                hardwareIds.Add(physicalId);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The second search shares the inner try with the first, so a failure
                        // anywhere in the first search skips it. Its blank test is on the
                        // untrimmed text, so a whitespace-only value gets past it and is dropped
                        // by the Length check after trimming.
                        searcher = new ManagementObjectSearcher(StringLookup.L3hoFlcqP6(3050));
                        ManagementObjectCollection results = searcher.Get();
                        foreach (ManagementObject oReturn in results)
                        {
                            if (oReturn[StringLookup.L3hoFlcqP6(3022)] != null)
                            {
                                object objPhysicalAddress = oReturn[StringLookup.L3hoFlcqP6(3022)];
                                if (objPhysicalAddress != null
                                    && objPhysicalAddress.ToString() != string.Empty
                                    && objPhysicalAddress.ToString()[0] != Convert.ToChar(31))
                                {
                                    string physicalId = objPhysicalAddress.ToString().Trim().Replace(StringLookup.L3hoFlcqP6(1996), "");
                                    if (physicalId.Length > 0)
                                    {
                                        byte[] physicalHash = StringLookup.XEDoeIU7mj(Encoding.Unicode.GetBytes(physicalId));
                                        physicalId = physicalHash[3].ToString(StringLookup.L3hoFlcqP6(2710));
                                        physicalId += physicalHash[11].ToString(StringLookup.L3hoFlcqP6(2710));
                                        physicalId = physicalId.ToUpper();
                                        if (!hardwareIds.Contains(physicalId))
                                        {
                                            hardwareIds.Add(physicalId);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// The key is built once and then served from CachedLicenseKey. The cache test reads
            /// Length, so the field must be non-null before the first call, and an empty string
            /// means the key is not built yet.
            /// </summary>
            public static string BuildLicenseKey()
            {
                if (CachedLicenseKey.Length > 0)
                {
                    return CachedLicenseKey;
                }

                try
                {
                    // The same string from s5s0tl4PnB(true, true, true, false) goes to GBW0mQPIxL
                    // and, after FAG88JwivV, to gmm8hOQ2Eq. Both byte arrays are formatted with
                    // L3hoFlcqP6(2710), and the gmm8hOQ2Eq output comes first in the joined text.
                    string inputStr = LegacyCollections.s5s0tl4PnB(true, true, true, false);
                    byte[] buffer = LegacyCollections.GBW0mQPIxL(inputStr);
                    LegacyCollections.ehcGFF2Vw4KZ4TKkNVR.FAG88JwivV();
                    byte[] buffer1 = LegacyCollections.ehcGFF2Vw4KZ4TKkNVR.gmm8hOQ2Eq(inputStr);
                    // inputStr is cleared and reused as the accumulator for the formatted bytes.
                    inputStr = "";
                    int x;
                    for (x = 0; x < buffer1.Length; x++)
                    {
                        inputStr += buffer1[x].ToString(StringLookup.L3hoFlcqP6(2710));
                    }
                    for (x = 0; x < buffer.Length; x++)
                    {
                        inputStr += buffer[x].ToString(StringLookup.L3hoFlcqP6(2710));
                    }

                    // Only the first 20 characters are kept; shorter text makes Substring throw
                    // into the catch below. For example, ABCDEFGHIJKLMNOPQRST becomes ABCD, EFGH,
                    // IJKL, MNOP and QRST joined by four copies of L3hoFlcqP6(2704).
                    inputStr = inputStr.Substring(0, 20);
                    inputStr = inputStr.Substring(0, 4) + StringLookup.L3hoFlcqP6(2704) +
                        inputStr.Substring(4, 4) + StringLookup.L3hoFlcqP6(2704) +
                        inputStr.Substring(8, 4) + StringLookup.L3hoFlcqP6(2704) +
                        inputStr.Substring(12, 4) + StringLookup.L3hoFlcqP6(2704) +
                        inputStr.Substring(16, 4);
                    CachedLicenseKey = inputStr;
                }
                catch
                {
                    // The fallback is also cached; if it is non-empty, later calls return it
                    // without trying again.
                    CachedLicenseKey = StringLookup.L3hoFlcqP6(3580);
                }

                return CachedLicenseKey;
            }
        }

        /// <summary>
        /// RSA subclass that raises block values to a power with BigNumber. The key size is fixed
        /// in bytes at construction. Key parts stay null until FromXmlString or ImportParameters
        /// sets them. The P, Q, DP, DQ and InverseQ parts are stored and exported, but the raw
        /// operations here use only the modulus, the public exponent and the private exponent.
        /// </summary>
        internal class CustomRsa : RSA
        {
            /// <summary>
            /// Every input and output block of the raw operations must be exactly this many bytes;
            /// KeySize reports it multiplied by 8.
            /// </summary>
            private int keySizeBytes;

            private BigNumber modulus;
            private BigNumber exponent;

            private BigNumber primeP;
            private BigNumber primeQ;
            private BigNumber exponentP;
            private BigNumber exponentQ;
            private BigNumber coefficient;
            private BigNumber privateExponent;
            /// <summary>
            /// 18-byte table that VerifySignature expects to find right after the padding
            /// separator; it is static, so all instances share one copy.
            /// </summary>
            private static readonly byte[] digestInfoPrefix;

            static CustomRsa()
            {
                RuntimeInitializer.Initializer.rcgKVmhzVhsOU();
                digestInfoPrefix = new byte[] { 0x30, 0x20, 0x30, 0x0c, 0x06, 0x08, 0x2a, 0x86, 0x48, 0x86, 0xf7, 0x0d, 0x02, 0x00, 0x05, 0x00,
                    0x04, 0x10 };
            }

            public CustomRsa()
            {
                RuntimeInitializer.Initializer.rcgKVmhzVhsOU();
                // Default block size of 128 bytes, which KeySize reports as 1024 bits.
                this.keySizeBytes = 128;
            }

            public CustomRsa(int keySizeBits)
            {
                RuntimeInitializer.Initializer.rcgKVmhzVhsOU();
                // Integer division: 2048 gives 256 bytes, while 1020 gives 127, so KeySize then
                // reports 1016.
                this.keySizeBytes = keySizeBits / 8;
            }

            public override void FromXmlString(string xmlString)
            {
                StringReader stringReader = new StringReader(xmlString);
                XmlTextReader reader = new XmlTextReader(stringReader);
                // DTDs are ignored and no resolver is set, so the reader fetches no external DTD
                // or entity.
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.XmlResolver = null;

                // All parts are cleared first, so any element missing from the XML leaves its part
                // null instead of keeping a value from an earlier key.
                this.modulus = this.exponent = this.primeP =
                   this.primeQ = this.exponentP = this.exponentQ =
                   this.coefficient = this.privateExponent = null;

                while (true)
                {
                    // MoveToContent skips whitespace, comments and declarations, and returns None
                    // at end of input. The None case leaves the switch, and the break after it
                    // then leaves the loop.
                    XmlNodeType nodeType = reader.MoveToContent();
                    switch (nodeType)
                    {
                        case XmlNodeType.EndElement:
                            reader.ReadEndElement();
                            continue;

                        case XmlNodeType.None:
                            break;

                        // Names match case-insensitively, and a repeated element overwrites the
                        // earlier value. An unrecognised element such as the wrapper is passed to
                        // ReadString; when it holds only child elements this returns empty text
                        // and leaves the reader on the first child, so the loop goes on into it.
                        case XmlNodeType.Element:
                            string elementName = reader.Name;
                            if (this.ReadKeyElement(reader, elementName, StringLookup.L3hoFlcqP6(3632), ref this.modulus))
                                continue;
                            if (this.ReadKeyElement(reader, elementName, StringLookup.L3hoFlcqP6(3650), ref this.exponent))
                                continue;
                            if (this.ReadKeyElement(reader, elementName, StringLookup.L3hoFlcqP6(3670), ref this.primeP))
                                continue;
                            if (this.ReadKeyElement(reader, elementName, StringLookup.L3hoFlcqP6(3676), ref this.primeQ))
                                continue;
                            if (this.ReadKeyElement(reader, elementName, StringLookup.L3hoFlcqP6(3682), ref this.exponentP))
                                continue;
                            if (this.ReadKeyElement(reader, elementName, StringLookup.L3hoFlcqP6(3690), ref this.exponentQ))
                                continue;
                            if (this.ReadKeyElement(reader, elementName, StringLookup.L3hoFlcqP6(3698), ref this.coefficient))
                                continue;
                            if (this.ReadKeyElement(reader, elementName, StringLookup.L3hoFlcqP6(3718), ref this.privateExponent))
                                continue;
                            reader.ReadString();
                            continue;

                        // Any other content node, such as text outside a recognised element,
                        // throws ArgumentException.
                        default:
                            throw new ArgumentException();
                    }
                    break;
                }
            }

            /// <summary>
            /// Modulus and Exponent are always wrapped, and each optional part becomes null when
            /// absent. A public-only parameter set therefore gives a key that RawPrivateOperation
            /// rejects.
            /// </summary>
            public override void ImportParameters(RSAParameters parameters)
            {
                this.modulus = new BigNumber(parameters.Modulus);
                this.exponent = new BigNumber(parameters.Exponent);

                this.primeP = !ReferenceEquals(parameters.P, null) ?
                    new BigNumber(parameters.P) : null;
                this.primeQ = !ReferenceEquals(parameters.Q, null) ?
                    new BigNumber(parameters.Q) : null;
                this.exponentP = !ReferenceEquals(parameters.DP, null) ?
                    new BigNumber(parameters.DP) : null;
                this.exponentQ = !ReferenceEquals(parameters.DQ, null) ?
                    new BigNumber(parameters.DQ) : null;
                this.coefficient = !ReferenceEquals(parameters.InverseQ, null) ?
                    new BigNumber(parameters.InverseQ) : null;
                this.privateExponent = !ReferenceEquals(parameters.D, null) ?
                    new BigNumber(parameters.D) : null;
            }

            /// <summary>
            /// Each part is converted with ePgNKZUITf. With includePrivateParameters true, all six
            /// private parts must have been set.
            /// </summary>
            public override RSAParameters ExportParameters(bool includePrivateParameters)
            {
                RSAParameters parameters = new RSAParameters();

                parameters.Modulus = this.modulus.ePgNKZUITf();
                parameters.Exponent = this.exponent.ePgNKZUITf();
                if (includePrivateParameters)
                {
                    parameters.P = this.primeP.ePgNKZUITf();
                    parameters.Q = this.primeQ.ePgNKZUITf();
                    parameters.DP = this.exponentP.ePgNKZUITf();
                    parameters.DQ = this.exponentQ.ePgNKZUITf();
                    parameters.InverseQ = this.coefficient.ePgNKZUITf();
                    parameters.D = this.privateExponent.ePgNKZUITf();
                }
                return parameters;
            }

            /// <summary>
            /// Checks run in order: block length, then a set modulus, then a value below the
            /// modulus. The result is left-padded, so with a 128-byte key a 125-byte result gets
            /// three leading zero bytes.
            /// </summary>
            public byte[] RawPublicOperation(byte[] data)
            {
                if (data.Length != this.keySizeBytes)
                    throw new ArgumentException(StringLookup.L3hoFlcqP6(3724));

                if (ReferenceEquals(this.modulus, null))
                    throw new ArgumentException(StringLookup.L3hoFlcqP6(3796));

                BigNumber value = new BigNumber(data);
                if (value >= this.modulus)
                    throw new ArgumentException(StringLookup.L3hoFlcqP6(3822));

                value = value.Py9NvAuEbL(this.exponent, this.modulus);
                byte[] result = value.ePgNKZUITf();

                return this.PadToLength(result, this.keySizeBytes);
            }

            public byte[] RawPrivateOperation(byte[] data)
            {
                if (data.Length != this.keySizeBytes)
                    throw new ArgumentException(StringLookup.L3hoFlcqP6(3724));

                // Only the private exponent is tested for null here; the modulus is used next, in
                // the range comparison and in Py9NvAuEbL.
                if (ReferenceEquals(this.privateExponent, null))
                    throw new ArgumentException(StringLookup.L3hoFlcqP6(3868));

                BigNumber value = new BigNumber(data);
                if (value >= this.modulus)
                    throw new ArgumentException(StringLookup.L3hoFlcqP6(3822));

                value = value.Py9NvAuEbL(this.privateExponent, this.modulus);
                byte[] result = value.ePgNKZUITf();

                return this.PadToLength(result, this.keySizeBytes);
            }

            /// <summary>
            /// Expected block for a 128-byte key: 00 01 at bytes 0–1, then FF at bytes 2–92, then a
            /// 00 separator at byte 93. Bytes 94–127 then hold 34 bytes: the 18-byte table followed
            /// by 16 hash bytes. Only the first 16 bytes of hash are compared, so hash needs at
            /// least 16.
            /// </summary>
            public bool VerifySignature(byte[] hash, byte[] signature)
            {
                int num = signature.Length;
                // A wrong-length signature returns false instead of throwing, but a value not
                // below the modulus still throws from RawPublicOperation.
                if (num != this.keySizeBytes)
                    return false;

                byte[] decoded = this.RawPublicOperation(signature);

                if (decoded[0] != 0 || decoded[1] != 1)
                    return false;

                int decodedLength = decoded.Length;
                uint index;
                // Each byte after 00 01 must be FF until the first 00. Any other byte ends the
                // loop with false, and a block with no separator is also false.
                for (index = 2; index < decodedLength - 1; index++)
                {
                    byte b = decoded[index];
                    if (b == 0)
                    {
                        index++;
                        // 34 is the 18 table bytes plus the 16 hash bytes that must follow the
                        // separator.
                        int num3 = decodedLength - (int)index;
                        if (num3 != 34)
                            return false;

                        // The byte 13 places after the separator must be 5, although the table
                        // holds 0 there. It is set to 0 in this decoded copy so the 18-byte
                        // comparison can match.
                        if (decoded[(int)index + 13] != 5)
                            return false;
                        decoded[(int)index + 13] = 0;

                        if (!this.MatchBytes(
                                decoded, (int)index,
                                CustomRsa.digestInfoPrefix, 0, 18))
                            return false;
                        else
                            return this.MatchBytes(
                            decoded, (int)index + 18,
                            hash, 0, 16);
                    }
                    if (b != 0xFF)
                        break;
                }
                return false;
            }

            /// <summary>
            /// Passes data through StringLookup.XEDoeIU7mj and checks the signature against the
            /// result.
            /// </summary>
            public bool VerifyData(byte[] data, byte[] signature)
            {
                byte[] hash = StringLookup.XEDoeIU7mj(data);
                return this.VerifySignature(hash, signature);
            }

            /// <summary>
            /// EncryptValue and DecryptValue map straight to the raw operations, with no padding
            /// added or removed.
            /// </summary>
            public override byte[] EncryptValue(byte[] rgb)
            {
                return this.RawPublicOperation(rgb);
            }

            public override byte[] DecryptValue(byte[] rgb)
            {
                return this.RawPrivateOperation(rgb);
            }

            public override string KeyExchangeAlgorithm
            {
                get { return StringLookup.L3hoFlcqP6(3910); }
            }

            public override string SignatureAlgorithm
            {
                get { return StringLookup.L3hoFlcqP6(3944); }
            }

            public override int KeySize
            {
                get { return this.keySizeBytes * 8; }
                // The setter always throws, so the size can only be chosen through a constructor.
                set { throw new ArgumentException(); }
            }

            /// <summary>
            /// Drops the references to all key parts; afterwards RawPublicOperation fails its
            /// modulus check with ArgumentException.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                this.modulus = this.exponent = this.primeP =
                    this.primeQ = this.exponentP = this.exponentQ =
                    this.coefficient = this.privateExponent = null;
            }

            /// <summary>
            /// Compares count bytes at the two offsets, and returns true for a count of zero. The
            /// caller must keep both ranges inside their arrays.
            /// </summary>
            private bool MatchBytes(byte[] source, int sourceOffset, byte[] expected, int expectedOffset, int count)
            {
                for (int i = 0; i < count; i++)
                    if (source[i + sourceOffset] != expected[i + expectedOffset])
                        return false;
                return true;
            }

            /// <summary>
            /// Left-pads with zero bytes so the number keeps its value in a fixed-width block. An
            /// array already as long as length or longer is returned as it is, without copying or
            /// trimming.
            /// </summary>
            private byte[] PadToLength(byte[] data, int length)
            {
                int num = data.Length;
                if (num >= length)
                    return data;

                byte[] bytes = new byte[length];
                int num2 = length - num;
                for (int i = 0; i < num2; i++)
                    bytes[i] = 0;
                Array.Copy(data, 0, bytes, num2, num);
                return bytes;
            }

            /// <summary>
            /// On a case-insensitive name match, reads the element's text and base64-decodes it
            /// into target; a FormatException from bad base64 propagates. Returning true tells
            /// FromXmlString to move on to the next node.
            /// </summary>
            private bool ReadKeyElement(XmlReader reader, string elementName, string expectedName, ref BigNumber target)
            {
                if (string.Compare(elementName, expectedName, true) != 0)
                    return false;

                string text = reader.ReadString();
                byte[] bytes = Convert.FromBase64String(text);
                target = new BigNumber(bytes);
                return true;
            }
        }

        internal partial class BigNumber
        {
            /// <summary>
            /// length is the count of words in use, and words holds the digits.
            /// </summary>
            internal uint length;
            internal uint[] words;

            /// <summary>
            /// The SeedMarker argument only selects this overload. It allocates size zeroed words
            /// and sets length to size.
            /// </summary>
            public BigNumber(SeedMarker marker, uint size)
            {
                RuntimeInitializer.Initializer.rcgKVmhzVhsOU();
                this.length = 1u;
                this.words = new uint[size];
                this.length = size;
            }

            /// <summary>
            /// Clone gives a separate array, so later changes to either number leave the other
            /// alone. The capacity matches the source.
            /// </summary>
            public BigNumber(BigNumber source)
            {
                RuntimeInitializer.Initializer.rcgKVmhzVhsOU();
                this.length = 1u;
                this.words = (uint[])source.words.Clone();
                this.length = source.length;
            }

            /// <summary>
            /// Copies the source's used words into a new zeroed array of the given size, so size
            /// must be at least source.length or indexing throws. The extra words stay zero.
            /// </summary>
            public BigNumber(BigNumber source, uint size)
            {
                RuntimeInitializer.Initializer.rcgKVmhzVhsOU();
                this.length = 1u;
                this.words = new uint[size];
                for (uint i = 0; i < source.length; i++)
                    this.words[i] = source.words[i];
                this.length = source.length;
            }
        }
    }
}
