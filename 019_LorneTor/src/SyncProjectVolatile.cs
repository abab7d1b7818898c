/*
 * Handles a project's runtime state, which is saved apart from its settings: it writes a
 * "SyncProject" section holding only the sync pairs' volatile data and reads that section back.
 * Project must be set first, which SyncProject's VolatileInfo setter does.
 */
using System;
using TORTALIX.General;

namespace LorneTor
{
	public class SyncProjectVolatile : SettingsObjectBase, ISupportsObjectGenericSerializer
	{
		private SyncProject _Project;

		public SyncProject Project
		{
			get { return _Project; }
			internal set { _Project = value; }
		}

		public void GenericSerialize(ObjectGenericSerializer Serializer)
		{
			Serializer.StartSection("SyncProject");
			this._Project.SyncPairs.VolatileInfo.GenericSerialize(Serializer);
			Serializer.EndSection();
		}

		public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
		{
			DeSerializer.ReadSectionStart("SyncProject");
			// Only a nested "SyncPairs" section is used; other sections are skipped and any
			// name/value items are read and discarded.
			for (ObjectGenericDeSerializerItem item = DeSerializer.PeekItem(); item.Type != ObjectGenericDeSerializerItemType.EndSection; item = DeSerializer.PeekItem())
			{
				switch (item.Type)
				{
					case ObjectGenericDeSerializerItemType.StartSection:
						if (item.Name == "SyncPairs")
						{
							this._Project.SyncPairs.VolatileInfo.GenericDeSerialize(DeSerializer);
						}
						else
						{
							DeSerializer.ReadItem();
							DeSerializer.ReadPastEndSection();
						}						
						break;
					case ObjectGenericDeSerializerItemType.NameValue:
						item = DeSerializer.ReadItem();
						break;
					default: throw new Exception("Invalid item type");
				}
			}
			DeSerializer.ReadEndSection();
		}
	}
}
