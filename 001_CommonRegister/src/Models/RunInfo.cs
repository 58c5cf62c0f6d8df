/*
 * Carries a progress report: a result code, an arbitrary payload object, and done and total
 * counts. Percent is derived from the two counts.
 */
namespace CommonRegister.Models
{
    internal class RunInfo
    {
        private int code; public int Code { get { return code; } set { code = value; } }
        private int succeedOrDoneCount; public int SucceedOrDoneCount { get { return succeedOrDoneCount; } set { succeedOrDoneCount = value; } }
        private int totalCount; public int TotalCount { get { return totalCount; } set { totalCount = value; } }
        private object obj; public object Obj { get { return obj; } set { obj = value; } }
        public RunInfo()
        {

        }
        /// <summary>
        /// Every parameter here is optional, but a bare new RunInfo() binds to the parameterless
        /// constructor above. Either way, the values start at 0 and null.
        /// </summary>
        public RunInfo(int code = 0, object obj = null, int succeedOrDoneCount = 0, int totalcount = 0)
        {
            Code = code;
            Obj = obj;
            SucceedOrDoneCount = succeedOrDoneCount;
            TotalCount = totalcount;
        }
        public double Percent
        {
            get
            {
                // The cast makes this floating division. For example, 3 done of 4 gives 75. A
                // TotalCount of 0 yields NaN when the done count is 0 and Infinity when it is
                // positive, rather than throwing.
                return this.SucceedOrDoneCount / (double)this.TotalCount * 100;
            }
        }
    }
}
