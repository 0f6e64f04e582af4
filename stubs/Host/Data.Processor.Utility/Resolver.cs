// Stand-in for the job engine's service locator and secret keys (Resolver, CommonContract).
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace Data.Processor.Utility
{
    public class Resolver
    {
        private readonly ConcurrentDictionary<Type, object> instances = new ConcurrentDictionary<Type, object>();

        public static Resolver Default { get; } = new Resolver();

        public void Register<T>(T instance)
        {
            instances[typeof(T)] = instance;
        }

        public T Resolve<T>()
        {
            object instance;
            if (instances.TryGetValue(typeof(T), out instance))
            {
                return (T)instance;
            }
            object assignable = instances.Values.FirstOrDefault(value => value is T);
            if (assignable != null)
            {
                return (T)assignable;
            }
            throw new InvalidOperationException("No instance of " + typeof(T).FullName + " is registered.");
        }
    }

    public static class CommonContract
    {
        public const string MappingSecretKey = "MappingSecretKey";
        public const string TenantSecretKey = "TenantSecretKey";
    }
}
