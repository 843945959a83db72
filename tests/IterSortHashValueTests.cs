/*
 * Checks that IterSortHashValue enumerates a Hashtable's keys ordered by their values. The order
 * is ascending by default, or set by an IComparer when one is passed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Lorvator.Reporting.Tests
{
    public class IterSortHashValueTests
    {
        [Fact]
        public void KeysComeInTheOrderOfTheirValues()
        {
            Hashtable table = new Hashtable { { "b", 2 }, { "c", 3 }, { "a", 1 } };

            Assert.Equal(new[] { "a", "b", "c" }, new IterSortHashValue(table).Cast<string>());
        }

        [Fact]
        public void AGivenComparerDecidesTheOrder()
        {
            Hashtable table = new Hashtable { { "b", 2 }, { "c", 3 }, { "a", 1 } };
            // Reverses the int comparison, so the value 3 sorts before 2 and 1, which gives the
            // keys c, b, a.
            IComparer descending = Comparer<int>.Create((x, y) => y.CompareTo(x));

            Assert.Equal(new[] { "c", "b", "a" }, new IterSortHashValue(table, descending).Cast<string>());
        }
    }
}
