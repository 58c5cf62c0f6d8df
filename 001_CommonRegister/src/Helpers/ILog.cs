/*
 * Contract for a logger that takes exception entries, formatted messages and objects.
 */
using System;

namespace CommonRegister.Helpers
{
   public  interface ILog
    {
        void WriteExceptionLog(string exceptionTitle, Exception ex);
        void WriteLog(string format, params object[] args);
        void WriteLog(object obj);
    }
}
