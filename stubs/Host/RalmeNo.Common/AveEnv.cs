// Stand-in for the agent environment (RalmeNo.Common.AveEnv).
using System;

namespace RalmeNo.Common
{
    public static class AveEnv
    {
        public static string AgentAddress
        {
            get { return Environment.MachineName; }
        }
    }
}
