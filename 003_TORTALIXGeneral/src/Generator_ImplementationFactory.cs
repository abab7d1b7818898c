/*
 * Keeps a map from interface types to concrete types registered at run time and creates new
 * instances of the registered type on request. ImplementationFactory only makes the protected
 * registration and creation members public.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORTALIX.General
{
	public abstract class ImplementationFactoryBase
	{
		private Dictionary<Type, Type> _Implementations = new Dictionary<Type, Type>();

		protected void RegisterImplementationType(Type Interface, Type Implementation)
		{
			if (!Interface.IsInterface)
				throw new Exception("Is not an interface: " + Interface);
			if (!Implementation.GetInterfaces().Contains(Interface))
				throw new Exception("Implementation does not implement the interface: " + Interface);
			// Removing first lets a new registration replace an old one, where Add alone would
			// throw on the duplicate key.
			_Implementations.Remove(Interface);
			_Implementations.Add(Interface, Implementation);
		}

		protected Type GetImplementationType(Type Interface)
		{
			Type res;
			if (!_Implementations.TryGetValue(Interface, out res))
				throw new Exception("Implementation is not registered for interface: " + Interface);
			return res;
		}

		protected I MakeImplementation<I>()
		{
			// Activator.CreateInstance needs a public parameterless constructor on the registered
			// type; an unregistered interface throws before that.
			return (I)Activator.CreateInstance(GetImplementationType(typeof(I)));
		}
	}

	public class ImplementationFactory : ImplementationFactoryBase
	{
		public void RegisterImplementation(Type Interface, Type Implementation)
		{
			RegisterImplementationType(Interface, Implementation);
		}

	   	public I Make<I>()
		{
			return MakeImplementation<I>();
		}
	}
}
