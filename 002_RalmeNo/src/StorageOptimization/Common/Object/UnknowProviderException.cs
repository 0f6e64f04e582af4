namespace RalmeNo.StorageOptimization.Common.Object
{
    using System;

    /// <summary>
    /// 未知的Provider
    /// </summary>
    public class UnknowProviderException : Exception
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public UnknowProviderException()
        {
        }

        /// <summary>
        /// 设置异常信息的构造方法
        /// </summary>
        /// <param name="msg">异常信息</param>
        public UnknowProviderException(String msg)
            : base(msg)
        {
        }
    }
}
