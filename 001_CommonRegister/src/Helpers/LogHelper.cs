/*
 * Static logging helper that forwards text to an ILogBase set through InitLogger; until one is
 * set, every write is dropped. Plain writes go to Log and exceptions go to Error, and each path
 * swallows its own failures so logging never throws into callers. Error and exception writes each
 * remember their last text and time to skip repeats within one minute, while WriteTime writes only
 * when IsLogTest is on.
 */
using System;
using TS.Base;

namespace CommonRegister.Helpers
{
    class LogHelper
    {
        /// <summary>
        /// 记录器
        /// </summary>
        private static ILogBase _logger = null;
        /// <summary>
        /// 是否打开日志
        /// </summary>
        static bool _isLogTest;

        /// <summary>
        /// 记录日志标识，如果为true,才记录耗时的日志内容
        /// </summary>
        public static bool IsLogTest
        {
            get { return _isLogTest; }
            set { _isLogTest = value; }
        }

        /// <summary>
        /// 上一个日志内容
        /// </summary>
        private static string _lastError = string.Empty;

        /// <summary>
        /// 上一个日志时间
        /// </summary>
        private static DateTime _lastErrorTime = DateTime.Now;

        /// <summary>
        /// 上一个异常内容
        /// </summary>
        private static string _lastException = string.Empty;

        /// <summary>
        /// 上一个异常时间
        /// </summary>
        private static DateTime lastExceptionTime = DateTime.Now;

        /// <summary>
        /// 初始化日志记录器
        /// </summary>
        /// <param name="logger"></param>
        public static void InitLogger(ILogBase logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// 记录输出日志
        /// </summary>
        /// <param name="format"></param>
        /// <param name="paras"></param>
        public static void WriteLog(string format, params object[] paras)
        {
            try
            {
                // If the placeholders in format need more arguments than paras holds,
                // string.Format throws and the catch drops the message.
                var logMsg = string.Format(format, paras);

                _logger?.Log(logMsg);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 记录输出日志
        /// </summary>
        /// <param name="logMsg"></param>
        public static void WriteLog(string logMsg)
        {
            try
            {
                if (_logger == null) return;
                _logger.Log(logMsg);
            }
            catch (Exception) { }
        }

        //只在第一次错口且在当前时间一分钟内不记录
        public static void WriteErrorLog(string format, params object[] paras)
        {
            // Repeats are matched on the raw format, not the formatted text. For example, "x {0}"
            // with 1 at 10:00:00 and then with 2 at 10:00:30 drops the second call, but a call at
            // 10:01:00 is written because the check is strict less-than.
            if (format == _lastError)
            {
                if (DateTime.Now < _lastErrorTime.AddMinutes(1))
                {
                    return;
                }
            }

            // The time is reset only when a message is written, so suppressed calls do not extend
            // the one-minute window.
            _lastError = format;
            _lastErrorTime = DateTime.Now;
            WriteLog("异常：" + format, paras);
        }

        /// <summary>
        /// 记录起始时间
        /// </summary>
        /// <param name="descprition"></param>
        public static void WriteTime(string descprition)
        {
            if (IsLogTest == false) return;

            WriteLog(descprition + ":" + "起始时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffffff"));
        }

        /// <summary>
        /// 记录异常日志
        /// </summary>
        /// <param name="format"></param>
        /// <param name="exception"></param>
        public static void WriteExceptionLog(string format, Exception exception)
        {
            try
            {
                var exceptionMsg = exception.Message;

                // Repeats are matched on the exception's Message, and IsLogTest turns the
                // suppression off. A null exception throws here, and the catch drops it.
                if (exceptionMsg == _lastException)
                {
                    var now = DateTime.Now;
                    if (now < lastExceptionTime.AddMinutes(1) && !IsLogTest) return;
                }

                _lastException = exceptionMsg;
                lastExceptionTime = DateTime.Now;

                if (_logger != null)
                    _logger.Error("异常：" + format, exception);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 记录输出日志
        /// </summary>
        /// <param name="obj"></param>
        public static void WriteLog(object obj)
        {
            try
            {
                var logger = _logger;
                // A null obj passes a null message on to Log.
                logger?.Log(obj?.ToString());
            }
            catch
            { }
        }
    }
}
