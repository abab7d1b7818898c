using System;
using System.Security.Cryptography;
using TORTALIX.General;
using System.ServiceModel;
using System.Reflection;

namespace TelvoDex
{
    /// <summary>
    /// Wraps the name of the called method together with its real parameter, so both travel inside
    /// one encrypted payload.
    /// </summary>
    public class EncryptedParameterContent : FileServerServiceParameter
    {
        private string _Method;
        private FileServerServiceParameter _Parameter;

        public string Method
        {
            get { return _Method; }
            set { _Method = value; }
        }

        public FileServerServiceParameter Parameter
        {
            get { return _Parameter; }
            set { _Parameter = value; }
        }

        /// <summary>
        /// Method is written before the nested parameter section, and Parameter must be set or this
        /// throws.
        /// </summary>
        protected override void GenericSerializeItems(ObjectGenericSerializer Serializer)
        {
            Serializer.NameValue("Method", Method);
            Parameter.GenericSerialize(Serializer);
        }

        protected override void GenericDeSerializeItem(ObjectGenericDeSerializerItem Item)
        {
            switch (Item.Name)
            {
                case "Method":
                    Method = Item.ValueAsString;
                    break;
            }
        }

        /// <summary>
        /// The nested section name is taken as a type name in the TelvoDex namespace and looked up
        /// in the calling assembly. Abstract types and types outside FileServerServiceParameter are
        /// refused before any instance is created.
        /// </summary>
        protected override bool GenericDeSerializeSection(string SectionName, ObjectGenericDeSerializer DeSerializer)
        {
            Assembly A = Assembly.GetCallingAssembly();
            Type T = A.GetType("TelvoDex." + SectionName);
            if (T == null || T.IsAbstract || !typeof(FileServerServiceParameter).IsAssignableFrom(T))
                throw new Exception("Invalid parameter type");
            Parameter = (FileServerServiceParameter)Activator.CreateInstance(T);
            Parameter.GenericDeSerialize(DeSerializer);
            return true;
        }
    }
}
