/*
 * Generic conversion contracts that take one, two or three inputs and return a value of the last
 * type parameter.
 */
namespace Data.Processor.TeamChat
{
    public interface IConvert<T1, T2>
    {
        T2 Convert(T1 source);
    }

    public interface IConvert<T1, T2, T3>
    {
        T3 Convert(T1 source, T2 source2);
    }

    internal interface IConvert<T1, T2, T3, T4>
    {
        T4 Convert(T1 source, T2 source2, T3 source3);
    }
}
