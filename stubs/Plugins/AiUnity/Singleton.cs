// Stand-in for AiUnity's Common.Patterns: a plain class made once, when Instance is first read.
namespace AiUnity.Common.Patterns
{
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }

                return _instance;
            }
        }
    }
}
