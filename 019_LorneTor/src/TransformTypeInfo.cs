/*
 * Describes one registered transformer type: its name, description, class type and an optional
 * setup form type, plus images and a help topic id that stay null and zero until assigned.
 */
using System;
using System.Drawing;

namespace LorneTor
{
	public class TransformTypeInfo
	{
		private string _TypeName;
		private string _Description;
		private Type _ClassType;
		private Type _SetupFormType;
		private Image _LocationImageSmall;
		private Image _LocationImageLarge;
		private int _HelpTopicId;

		/// <summary>
		/// Creates a throwaway instance through the parameterless constructor only to read its name
		/// and description; a type without such a constructor, or one that is not a
		/// SyncTransformer, throws here.
		/// </summary>
		public TransformTypeInfo(Type ClassType, Type SetupFormType)
		{
			SyncTransformer Transform = (SyncTransformer)Activator.CreateInstance(ClassType);
			_ClassType = ClassType;
			_TypeName = Transform.TransformTypeName;
			_Description = Transform.Description;
			_SetupFormType = SetupFormType;
		}

		public string TypeName { get { return _TypeName; } }
		public string Description { get { return _Description; } }
		public Type ClassType { get { return _ClassType; } }

		public Type SetupFormType
		{
			get { return _SetupFormType; }
			set { _SetupFormType = value; }
		}

		public Image LocationImageSmall
		{
			get { return _LocationImageSmall; }
			set { _LocationImageSmall = value; }
		}

		public Image LocationImageLarge
		{
			get { return _LocationImageLarge; }
			set { _LocationImageLarge = value; }
		}

		public int HelpTopicId
		{
			get { return _HelpTopicId; }
			set { _HelpTopicId = value; }
		}

	}
}
