/*
 * Lazily creates one shared T per closed generic type on first access to Instance; the lock with a
 * second null check makes concurrent first callers create only one instance.
 */
using System;

namespace Garrotro.ProjectMate.Notification
{
    /// <summary>
    /// Задает шаблон Singleton.
    /// </summary>
    /// <typeparam name="T">Имя класса</typeparam>
    public sealed class Singleton<T> where T : new()
    {
        private Singleton()
        {
        }

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new T();
                        }
                    }
                }
                return instance;
            }
        }

        private static T instance;
        private static object syncRoot = new Object();
    }
}
