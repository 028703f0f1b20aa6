/*
 * Lazily creates one instance per T on the first Instance() call, runs its Init once then, and
 * returns that same object afterwards.
 */
namespace syviTia
{
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		static Singleton() {}

		protected Singleton() {}

		protected static T _instance = null;
	
		public static T Instance()
		{
			if (Singleton<T>._instance == null)
			{
				Singleton<T>._instance = new T();
				Singleton<T>._instance.Init();
			}

			return Singleton<T>._instance;		
		}
	
		protected virtual void Init(){}
	
		public virtual void Destroy(){}
	}

}; // namespace syviTia
