/*
 * Contract for objects that write and read themselves through the generic serializer pair.
 */
namespace TORTALIX.General
{
	/// <summary>
	/// Describes generic serialization
	/// </summary>
	public interface ISupportsObjectGenericSerializer
	{
		void GenericSerialize(ObjectGenericSerializer Serializer);
		void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer);
	}
}
