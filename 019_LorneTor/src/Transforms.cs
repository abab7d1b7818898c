/*
 * Keeps a static registry of four transformer types, built once by the static constructor with no
 * setup form for any of them, and finds entries by class type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorneTor
{
	public static class Transforms
	{
		private static List<TransformTypeInfo> _AvailableTypes;

		static Transforms()
		{
			_AvailableTypes = new List<TransformTypeInfo>();

			AddTransformType(typeof(EncryptTransformer));
			AddTransformType(typeof(ZipTransformer));
			AddTransformType(typeof(FindReplaceTransformer));
			AddTransformType(typeof(CmdLineTransformer));
		}

		public static List<TransformTypeInfo> AvailableTypes
		{
			get { return _AvailableTypes;}
		}

		/// <summary>
		/// Linear search by exact type; an unregistered type, including a subclass of a registered
		/// one, throws instead of returning null.
		/// </summary>
		public static TransformTypeInfo GetInfo(Type ClassType)
		{
			foreach (TransformTypeInfo info in AvailableTypes)
			{
				if (info.ClassType == ClassType)
					return info;
			}
			throw new Exception("No such transform class: " + ClassType);
		}

		private static void AddTransformType(Type ClassType, Type SetupFormType)
		{
			// IsSubclassOf is false for SyncTransformer itself, so only derived types pass this
			// check.
			if (!ClassType.IsSubclassOf(typeof(SyncTransformer)))
				throw new Exception("Transform ClassType must be inherited from SyncTransformer");

			AvailableTypes.Add(new TransformTypeInfo(ClassType, SetupFormType));
		}

		private static void AddTransformType(Type ClassType)
		{
			AddTransformType(ClassType, null);
		}
	}
}
