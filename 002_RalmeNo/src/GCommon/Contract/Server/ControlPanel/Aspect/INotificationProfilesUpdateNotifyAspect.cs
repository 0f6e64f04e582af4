/*
 * Hook called with an updated profile; it returns nothing to the caller.
 */
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Aspect
{
    public interface INotificationProfilesUpdateNotifyAspect
    {
        void NotifyProfileUpdate(ProfileDto profile);
    }
}
