/*
 * Converter kind enum with a single member, Default, valued 0.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum SubJobConverterType
    {
        Default
    }
}
