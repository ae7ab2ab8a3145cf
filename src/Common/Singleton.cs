namespace Common
{
    /// <summary>
    /// One lazily created instance per type, reached as <c>X.singleton</c>.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        private static T s_instance;

        public static T singleton
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new T();
                }
                return s_instance;
            }
        }
    }
}
