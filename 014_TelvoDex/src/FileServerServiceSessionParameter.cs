/*
 * Parameter carrying a session Guid, written in its string form under SessionId and read back as a
 * Guid.
 */
using System;
using System.Security.Cryptography;
using TORTALIX.General;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TelvoDex
{
    [DataContract]
    public class FileServerServiceSessionParameter : FileServerServiceParameter
    {
        private Guid _SessionId;

        [DataMember]
        public Guid SessionId
        {
            get { return _SessionId; }
            set { _SessionId = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            Serializer.NameValue("SessionId", SessionId.ToString());
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            // The name is lowercased before comparing, so SessionId, SESSIONID and sessionid all
            // match; any other item is ignored.
            if (Item.Name.ToLower() == "sessionid")
                SessionId = Item.ValueAsGuid;
        }
    }
}
