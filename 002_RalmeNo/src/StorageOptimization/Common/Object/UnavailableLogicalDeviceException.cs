namespace RalmeNo.StorageOptimization.Common.Object
{
    using System;

    /// <summary>
    /// 逻辑设备不可用异常
    /// </summary>
    public class UnavailableLogicalDeviceException : Exception
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public UnavailableLogicalDeviceException()
        {
        }

        /// <summary>
        /// 设置异常信息的构造方法
        /// </summary>
        /// <param name="msg">异常信息</param>
        public UnavailableLogicalDeviceException(String msg)
            : base(msg)
        {
        }
    }
}
