namespace LG_Tools
{
    /// <summary>
    /// 单例: one instance of T, made on first use.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }
}
