// Stands in for Data.Wrapper.Teams.TMSingleBase<T>: the lazily created job-wide singleton base (X.Instance and TMSingleBase<X>.Instance are one object).
using System;

namespace Data.Wrapper.Teams
{
    public class TMSingleBase<T> where T : class, new()
    {
        private static readonly Lazy<T> instance = new Lazy<T>(() => new T());

        public static T Instance
        {
            get
            {
                return instance.Value;
            }
        }
    }
}
