/*
 * Carries an encrypted byte payload as a data contract; EncryptedResult has the same single Data
 * member and is used for replies.
 */
using System.Security.Cryptography;
using TORTALIX.General;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TelvoDex
{
    [DataContract]
    public class EncryptedParameter
    {
        private byte[] _Data;

        [DataMember]
        public byte[] Data 
        { 
            get { return _Data; }
            set { _Data = value; }
        }
    }

    [DataContract]
    public class EncryptedResult : EncryptedParameter
    {

    }
}
