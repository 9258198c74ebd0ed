namespace Brivelin.PrilaZo
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Generic singleton base.
    /// </summary>
    /// <typeparam name="T">Any type that provides a protected or private, no-argument constructor.</typeparam>
    public abstract class Singleton<T> where T : class
    {
        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static T instance = null;

        /// <summary>
        /// Smaller lock for create to avoid slowing Instance polling.
        /// </summary>
        private static readonly object _creationLock = new object();

        /// <summary>
        /// Prevents a default instance of the <see cref="Singleton&lt;T&gt;"/> class from being created. Child classes must provide their own constructors.
        /// </summary>
        protected Singleton()
        {
        }

        /// <summary>
        /// Gets the singleton instance of the implementing class.
        /// </summary>
        public static T Instance
        {
            get
            {
                // The unlocked check keeps reads fast. CreateInstance checks again under the lock,
                // so only one thread ever builds the instance.
                if (instance == null)
                {
                    // T needs a parameterless constructor that is not public. It is invoked
                    // through reflection with non-public access allowed.
                    CreateInstance();
                }

                return instance;
            }
        }

        /// <summary>
        /// Creates the singleton instance.
        /// </summary>
        private static void CreateInstance()
        {
            lock (_creationLock)
            {
                if (instance == null)
                {
                    // Have to use reflection, since the constructor must be protected or private (if we allow a public ctor, the type is no longer
                    // manageable as a singleton).
                    Type type = typeof(T);
                    // GetConstructors returns only public instance constructors, so any public
                    // constructor on T makes the first Instance access throw.
                    ConstructorInfo[] ctors = type.GetConstructors();

                    // Double check that there isn't an accessible ctor...
                    if (ctors.Length > 0)
                    {
                        throw new BaseInvalidOperationException(string.Format("{0} has at least one accesible constructor! This makes singleton behaviour impossible.", type.Name));
                    }

                    // Make sure it's ok to call CreateInstance again - set instance only when *completely* ready.
                    instance = (T)Activator.CreateInstance(type, true);
                }
            }
        }
    }
}
