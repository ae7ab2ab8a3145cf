using UnityEngine;

namespace Utility.Export
{
    /// <summary>
    /// Hands out loggers that send errors to the engine log, prefixed with the owner's type name.
    /// </summary>
    public static class XLog
    {
        public static IXLog GetLog<T>()
        {
            return new TypeLog(typeof(T).Name);
        }

        /// <summary>
        /// Error and Fatal both go to <c>Debug.LogError</c>; Fatal is marked as such.
        /// </summary>
        private class TypeLog : IXLog
        {
            private readonly string m_strTypeName;

            public TypeLog(string typeName)
            {
                m_strTypeName = typeName;
            }

            public void Error(string message)
            {
                Debug.LogError(m_strTypeName + ": " + message);
            }

            public void Fatal(string message)
            {
                Debug.LogError(m_strTypeName + " (fatal): " + message);
            }
        }
    }
}
