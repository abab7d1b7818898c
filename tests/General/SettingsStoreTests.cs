using System;
using System.IO;
using System.Xml.Linq;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.General
{
    public class TestSettings : SettingsObjectBase, ISupportsObjectGenericSerializer
    {
        public string Name = string.Empty;
        public int Count;

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("TestSettings");
            Serializer.NameValue("Name", Name);
            Serializer.NameValueInt("Count", Count);
            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("TestSettings");
            for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                Item = DeSerializer.ReadItem();
                if (Item.Name == "Name") Name = Item.ValueAsString;
                if (Item.Name == "Count") Count = Item.ValueAsInt;
            }
            DeSerializer.ReadEndSection();
        }
    }

    public class LinkBase
    {
        public LinkBase Next;
    }

    public class LinkNode : LinkBase
    {
    }

    /// <summary>
    /// The settings store writes an XML file and reads it back, plain and zipped.
    /// </summary>
    public class SettingsStoreTests : IDisposable
    {
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "GeneralSettingsTest_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_Dir)) Directory.Delete(_Dir, true);
        }

        private TestSettings SaveAndLoad(string FileName, bool Zip)
        {
            SettingsStore<TestSettings> Store = new SettingsStore<TestSettings>(FileName);
            Store.Zip = Zip;
            Store.Settings.Name = "Left & <right>";
            Store.Settings.Count = 42;
            Store.Save();

            SettingsStore<TestSettings> Reread = new SettingsStore<TestSettings>(FileName);
            Reread.Zip = Zip;
            Reread.Load(false);
            return Reread.Settings;
        }

        [Fact]
        public void SavedXmlFileReadsBack()
        {
            string FileName = Path.Combine(_Dir, "sub", "Settings.xml");
            TestSettings Settings = SaveAndLoad(FileName, false);
            Assert.Equal("Left & <right>", Settings.Name);
            Assert.Equal(42, Settings.Count);
            // It is a real XML file, and the work file is gone.
            XDocument.Load(FileName);
            Assert.False(File.Exists(FileTools.FileNameAddSuffix(FileName, "~")));
        }

        [Fact]
        public void ZippedFileReadsBack()
        {
            string FileName = Path.Combine(_Dir, "Zipped.xml");
            TestSettings Settings = SaveAndLoad(FileName, true);
            Assert.Equal("Left & <right>", Settings.Name);
            Assert.Equal(42, Settings.Count);
            Assert.Equal((byte)'P', File.ReadAllBytes(FileName)[0]);
        }

        [Fact]
        public void EncryptingAMissingFileKeepsTheTarget()
        {
            Directory.CreateDirectory(_Dir);
            string Target = Path.Combine(_Dir, "Target.enc");
            File.WriteAllText(Target, "kept");
            EncryptFile EncryptFile = new EncryptFile();
            EncryptFile.Password = "secret";
            Assert.ThrowsAny<Exception>(() => EncryptFile.Create(Path.Combine(_Dir, "Missing.txt"), Target));
            Assert.Equal("kept", File.ReadAllText(Target));
        }

        [Fact]
        public void EmptyFirstValueReadsBackEmpty()
        {
            // The first value of a section is empty, so it is written as an empty element.
            string FileName = Path.Combine(_Dir, "Empty.xml");
            SettingsStore<TestSettings> Store = new SettingsStore<TestSettings>(FileName);
            Store.Settings.Count = 7;
            Store.Save();

            SettingsStore<TestSettings> Reread = new SettingsStore<TestSettings>(FileName);
            Reread.Load(false);
            Assert.Equal(string.Empty, Reread.Settings.Name);
            Assert.Equal(7, Reread.Settings.Count);
        }

        [Fact]
        public void DoubleReadsBackExactly()
        {
            double Value = 0.1 + 0.2;
            MemoryStream Stream = new MemoryStream();
            ObjectXmlSerializer Serializer = new ObjectXmlSerializer(Stream);
            Serializer.StartSection("Values");
            Serializer.NameValueDouble("Value", Value);
            Serializer.EndSection();
            Serializer.Close();

            ObjectXmlDeSerializer DeSerializer = new ObjectXmlDeSerializer(new MemoryStream(Stream.ToArray()));
            DeSerializer.ReadSectionStart("Values");
            Assert.Equal(Value, DeSerializer.ReadItem().ValueAsDouble);
        }

        [Fact]
        public void ExportOfACycleThroughABaseTypedFieldEnds()
        {
            // The node is a subclass, but its link is declared as the base class.
            LinkNode Node = new LinkNode();
            Node.Next = Node;
            ClassSafeWrapper.DataItem Root = ClassSafeWrapper.ExportClassInstance("Root", typeof(LinkBase), Node);
            Assert.Equal("Parent reference", Root.Items[0].DataTypeName);
            Assert.Equal(0, Root.Items[0].Value);
        }

        [Fact]
        public void WrapOfACycleThroughABaseTypedFieldGivesABaseWrapper()
        {
            LinkNode Node = new LinkNode();
            Node.Next = Node;
            Generated.LinkNode Wrapped = (Generated.LinkNode)ClassSafeWrapper.WrapClassInstance(typeof(LinkNode), Node, typeof(Generated.LinkNode).Assembly, typeof(Generated.LinkNode).Namespace);
            Assert.Same(Wrapped.Next, Wrapped.Next.Next);
        }
    }
}

namespace TorteNor.Tests.General.Generated
{
    // The classes ClassSafeWrapper.DeclareClasses declares for LinkBase and LinkNode.
    public class LinkBase
    {
        public LinkBase Next;
    }

    public class LinkNode
    {
        public LinkBase Next;
    }
}
