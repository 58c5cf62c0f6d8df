using System.Runtime.CompilerServices;

namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// Response 基类
    /// </summary>
    public class ResponseBase
    {
        /// <summary>
        /// Code
        /// </summary>
        public int Code { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string Msg { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
    }

    /// <summary>
    /// 含有Data的
    /// </summary>
    public class ResponseDataBase<T> : ResponseBase
    {
        /// <summary>
        /// Response Data
        /// </summary>
        public T Data { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
    }

    /// <summary>
    /// 数据是String类型的
    /// </summary>
    public class ResponseData : ResponseBase
    {
        /// <summary>
        /// 数据
        /// </summary>
        public string Data { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
    }
}
