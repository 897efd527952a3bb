/*
 * Generic record that tags a parameter with its result type, frame and index.
 */
using Common.Types;
using System;

namespace Controllers
{
    public struct ActionParam<T>
    {
        public ActionResultParamType Type;
        public int Frame;
        public int Index;
        public T Param;
    }
}
