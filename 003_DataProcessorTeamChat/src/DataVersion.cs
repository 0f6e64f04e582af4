/*
 * Lists data versions: V1 is 1 and has a Description attribute, and None is 0.
 */
using System.ComponentModel;

namespace Data.Processor.TeamChat
{
    internal enum DataVersion
    {
        [Description("May2022")]
        V1 = 1,
        None = 0
    }
}
