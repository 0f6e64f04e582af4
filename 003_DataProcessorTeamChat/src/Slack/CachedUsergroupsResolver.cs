/*
 * Usergroup resolver whose Resolve returns null for every key, empty or not. Any exception raised
 * during the lookup is logged as a warning with the key, and null is still returned.
 */
using RalmeNo.GCommon;
using RalmeNo.GCommon.Utility;
using System;
using System.Reflection;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class CachedUsergroupsResolver : IResolver<Usergroup>
    {
        /// <summary>
        /// One static logger serves all instances. It is named after the declaring class, found
        /// through reflection.
        /// </summary>
        private static AveLogger _logger = AveLogger.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);

        public Usergroup Resolve(string key)
        {
            try
            {
                // A null or empty key returns null before any lookup.
                if (string.IsNullOrEmpty(key))
                {
                    return null;
                }                
                return null;
            }
            catch (Exception ex)
            {
                _logger.Warn(string.Format("Failed to find the Usergroup with key[{0}]. Exception{1}", key, ex));
            }
            return null;
        }

    }
}
