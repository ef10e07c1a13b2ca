/*
 * Copies the items of an IList, in order, into a new BindingList that does not share membership
 * changes with the source.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Common
{
    public static class ListExtensions
    {
        public static BindingList<T> ToBindingList<T>(this IList<T> list)
        {

            var bindingList = new BindingList<T>();
            foreach (T item in list)
            {
                bindingList.Add(item);
            }
            return bindingList;
        }
    }
}
