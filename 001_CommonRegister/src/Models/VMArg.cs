/*
 * Event arguments that carry an input fixed at construction and a settable return value, which
 * lets a handler pass a result back.
 */
using System;

namespace CommonRegister.Models
{
    class VMArg<T1, T2> : EventArgs
    {
        private readonly T1 paraObj; 
        private T2 returnObj; 

        public VMArg(T1 para) : base()
        {
            paraObj = para;
        }

        public T1 ParaObj => paraObj;

        public T2 ReturnObj
        {
            get => returnObj;
            set => returnObj = value;
        }
    }
}
