// Stand-in for the protection runtime's start of a protected program (called by AppEntry and by the
// licence state holders). It puts into the protected assembly's licence state the answer an
// unlicensed protected copy gets; it makes no key and grants no licence or trial time.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Fyg39O2IHvuESp5kIgr
{
    public static class wGCR9c22ul2e3djsBqX
    {
        private static readonly List<Assembly> _Started = new List<Assembly>();

        /// <summary>
        /// Starts the runtime for the calling (protected) assembly; later calls change nothing.
        /// The licence state holder is the type keeping the state in the static fields licensed,
        /// evaluationLockEnabled, evaluationTime and evaluationTimeUsed. It is set to a protected
        /// build with no licence and no trial time left: evaluation lock on, evaluation time 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void lLHifFIsCLsZtjvFfN0i()
        {
            Assembly ProtectedAssembly = Assembly.GetCallingAssembly();
            lock (_Started)
            {
                if (_Started.Contains(ProtectedAssembly))
                    return;
                _Started.Add(ProtectedAssembly);
            }

            foreach (Type StateHolder in GetTypes(ProtectedAssembly))
            {
                if (StateHolder == null || StateHolder.GetField("evaluationLockEnabled", BindingFlags.NonPublic | BindingFlags.Static) == null)
                    continue;

                // The holder's own starting values come first, then the protected build's state.
                RuntimeHelpers.RunClassConstructor(StateHolder.TypeHandle);
                SetState(StateHolder, "licensed", false);
                SetState(StateHolder, "evaluationLockEnabled", true);
                SetState(StateHolder, "evaluationTime", 0);
                SetState(StateHolder, "evaluationTimeUsed", 0);
            }
        }

        private static Type[] GetTypes(Assembly ProtectedAssembly)
        {
            try
            {
                return ProtectedAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types;
            }
        }

        private static void SetState(Type StateHolder, string Name, object Value)
        {
            FieldInfo Field = StateHolder.GetField(Name, BindingFlags.NonPublic | BindingFlags.Static);
            if (Field == null)
                throw new MissingFieldException(StateHolder.FullName, Name);
            Field.SetValue(null, Value);
        }
    }
}
