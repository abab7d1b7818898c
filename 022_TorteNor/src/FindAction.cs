/*
 * Three values, 0 to 2, for stepping within one sync pair, selecting all in it, or stepping across
 * pairs.
 */
using System.Management;
using System.Security.Cryptography;
using TorteNor.Licensing;

namespace TorteNor
{
    public enum FindAction
    {
        NextThisSyncPair,
        SelectAllThisSyncPair,
        NextAllSyncPairs,
    }
}
