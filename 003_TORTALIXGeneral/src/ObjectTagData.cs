using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TORTALIX.General.TagData
{
    /// <summary>
    /// Named values attached to any object without changing its class. The values live as long as
    /// the object does.
    /// </summary>
    public static class ObjectTagData
    {
        private static ConditionalWeakTable<object, Dictionary<string, object>> _Data = new ConditionalWeakTable<object, Dictionary<string, object>>();

        public static void SetTagDataValue(object Target, string Name, object Value)
        {
            Dictionary<string, object> Values = _Data.GetOrCreateValue(Target);
            lock (Values)
                Values[Name] = Value;
        }

        public static bool TryGetTagDataValue(object Target, string Name, out object Value)
        {
            Dictionary<string, object> Values;
            if (_Data.TryGetValue(Target, out Values))
            {
                lock (Values)
                    return Values.TryGetValue(Name, out Value);
            }
            Value = null;
            return false;
        }
    }
}
