/*
 * Login reply that adds a session Guid to the items of FileServerServiceResult.
 */
using System;
using System.Security.Cryptography;
using TORTALIX.General;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TelvoDex
{
    [DataContract]
    public class LoginResult : FileServerServiceResult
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
            // The base items are written before SessionId, and on read every item goes to the base
            // first, so both levels share one flat list of items.
            base.GenericSerializeItems(Serializer);
            Serializer.NameValue("SessionId", SessionId);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            base.GenericDeSerializeItem(Item);
            if (Item.Name.ToLower() == "sessionid")
                SessionId = Item.ValueAsGuid;
        }
    }
}
