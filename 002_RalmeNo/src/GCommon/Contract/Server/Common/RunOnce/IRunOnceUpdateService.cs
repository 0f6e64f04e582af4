/*
 * Contract exposing one parameterless call that executes the run-once update.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.RunOnce
{
    public interface IRunOnceUpdateService
    {
        void ExecuteRunOnce();
    }
}
