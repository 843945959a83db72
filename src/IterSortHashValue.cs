/*
 * Enumerates the keys of a Hashtable in the order of their values. Each enumerator wraps every key
 * in an item whose CompareTo looks up both keys' values and compares them with the given comparer,
 * or with the values' own IComparable when there is none, then sorts once at construction and
 * yields keys by index.
 */
using System;
using System.Collections;

namespace Lorvator.Reporting
{
    public class IterSortHashValue : IEnumerable
    {
        Hashtable hashtable;
        IComparer comparer;

        /// <summary>
        /// With no comparer, every value must implement IComparable, or the cast in CompareTo
        /// throws while sorting.
        /// </summary>
        public IterSortHashValue(Hashtable hashtable)
        {
            this.hashtable = hashtable;
        }

        public IterSortHashValue(Hashtable hashtable, IComparer comparer)
        {
            this.hashtable = hashtable;
            this.comparer = comparer;
        }

        public IEnumerator GetEnumerator()
        {
            // Each call captures and sorts the keys anew, so every foreach reflects the table's
            // contents at its start.
            return new IterSortHashValueEnumerator(hashtable, comparer);
        }

        internal class IterSortHashValueEnumerator: IEnumerator
        {
            int currentItem;
            ArrayList items = new ArrayList();
            internal IterSortHashValueEnumerator(Hashtable hashtable, IComparer comparer)
            {
                SortHashValueItem item;
                foreach( object key in hashtable.Keys )
                {
                    item = new SortHashValueItem(hashtable, key, comparer);
                    items.Add(item);
                }
                // Minus one places the cursor before the first item; reading Current here makes
                // the ArrayList indexer throw.
                currentItem = -1;
                // ArrayList.Sort is not stable, so keys with equal values come out in no fixed
                // order.
                items.Sort();
            }
            public void Reset()
            {
                // Rewinds only; the snapshot and order from construction are kept.
                currentItem = -1;
            }
            public bool MoveNext()
            {
                currentItem ++;
                // With three items, MoveNext returns true three times, then false once the index
                // reaches 3.
                if( currentItem >= items.Count )
                {
                    return false;
                }
                return true;
            }

            public object Current
            {
                get
                {
                    SortHashValueItem item = (SortHashValueItem)items[currentItem];
                    // Yields the key, not its value.
                    return item.Key;
                }
            }
        }

        internal class SortHashValueItem: IComparable
        {
            Hashtable hashtable;
            object key;
            IComparer comparer;
            public SortHashValueItem(Hashtable hashtable, object key, IComparer comparer)
            {
                this.hashtable = hashtable;
                this.key = key;
                this.comparer = comparer;
            }

            public object Key
            {
                get
                {
                    return key;
                }
            }

            #region IComparable Members

            public int CompareTo(object object2)
            {
                SortHashValueItem item2 = (SortHashValueItem) object2;
                // Values are read from the table at each comparison rather than cached in the
                // item.
                object object1 = hashtable[key];
                object object2Value = item2.hashtable[item2.key];

                if(comparer != null)
                {
                    return comparer.Compare(object1, object2Value);
                }
                else
                {
                    IComparable comparable = (IComparable)object1;
                    return comparable.CompareTo(object2Value);
                }
            }

            #endregion
        }

    }
}
