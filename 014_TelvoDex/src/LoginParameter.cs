/*
 * Login request carrying a user name and a password. It works both as a data contract and through
 * the generic section serializer, which writes both values as name-value items.
 */
using System;
using System.Security.Cryptography;
using TORTALIX.General;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TelvoDex
{
    [DataContract]
    public class LoginParameter : FileServerServiceParameter
    {
        private string _UserName;
        private string _Password;

        [DataMember]
        public string UserName 
        { 
            get { return _UserName; }
            set { _UserName = value; }
        }
        
        [DataMember]
        public string Password 
        { 
            get { return _Password; }
            set { _Password = value; }
        }

        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            Serializer.NameValue("UserName", UserName);
            Serializer.NameValue("Password", Password);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            // Lowercasing the item name makes the match case-insensitive, so UserName or USERNAME
            // both fill UserName; unknown names are ignored.
            switch (Item.Name.ToLower())
            {
                case "username":
                    UserName = Item.ValueAsString;
                    break;
                case "password":
                    Password = Item.ValueAsString;
                    break;
            }
        }
    }
}
