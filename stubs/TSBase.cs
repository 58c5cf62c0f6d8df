// Stand-in for the maker's base library TS.Base (not served by any registry): the logging, GA and
// HTTP interfaces that the host program implements and hands in, the HTTP reply and header names
// they share, and a collection that a worker task fills while a view is bound to it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace TS.Base
{
    /// <summary>The host's logger.</summary>
    public interface ILogBase
    {
        void Log(string message);

        void Info(string format, params object[] args);

        void Error(string message, Exception exception);
    }

    /// <summary>The host's Google Analytics reporter.</summary>
    public interface IGABase
    {
        void SendGAReport(int type, string ga3, string ga4, string category, string action, string label, bool isAsync);
    }

    /// <summary>The host's HTTP client.</summary>
    public interface IHttpRequestBase
    {
        HttpResponseInfo Get(string url, Dictionary<string, string> headers, int connectTimeout, int readTimeout);
    }

    /// <summary>How an HTTP request ended.</summary>
    public enum HttpStatus
    {
        Success,
        Failed,
        Timeout,
        RequestLimit
    }

    /// <summary>An HTTP reply: its outcome, headers and body.</summary>
    public class HttpResponseInfo
    {
        public HttpStatus Status { get; set; }

        public Dictionary<string, string> Headers { get; set; }

        public string Content { get; set; }
    }

    /// <summary>Header names and values that the maker's programs send.</summary>
    public static class CommonHttpConstant
    {
        public const string HttpUserAgentName = "User-Agent";
        public const string HttpUserAgentValue = "Mozilla/5.0 (Windows NT 10.0; Win64; x64)";
        public const string HttpAuthorizationName = "Authorization";
        public const string HttpBuyInfoHeaderName = "Accept";
        public const string HttpBuyInfoHeaderValue = "application/json";
    }

    /// <summary>
    /// An observable collection that a worker thread may fill: changes made off the thread that
    /// created it are passed to that thread's synchronization context (the view's dispatcher).
    /// </summary>
    public class ThreadSafeCollection<T> : ObservableCollection<T>
    {
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        private readonly object _sync = new object();

        public new void Add(T item)
        {
            Invoke(() => base.Add(item));
        }

        public void AddRange(IEnumerable<T> items)
        {
            var list = new List<T>(items);
            Invoke(() => list.ForEach(base.Add));
        }

        private void Invoke(Action action)
        {
            if (_context == null || _context == SynchronizationContext.Current)
            {
                lock (_sync) action();
            }
            else
            {
                _context.Send(_ => { lock (_sync) action(); }, null);
            }
        }
    }
}
