/*
 * Lazily creates one shared T with its parameterless constructor the first time Instance is read,
 * and returns that same object afterwards; instance is a lowercase alias.
 */
namespace OneP.Samples
{
    public abstract class Singleton<T> where T : new()
    {
        private static T singleton;

        public static T Instance
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new T();
                }
                return singleton;
            }
        }

        public static T instance
        {
            get { return Instance; }
        }
    }
}
