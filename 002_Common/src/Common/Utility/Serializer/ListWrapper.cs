/*
 * Holds a list under an items field; StaticInfo reads non-XML tables through it.
 */
using System;
using System.Collections.Generic;

namespace Common.Utility.Serializer
{
    [Serializable]
    public class ListWrapper<T>
    {
        public List<T> items;
    }
}
