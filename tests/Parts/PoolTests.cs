/*
 * Exercises the single shared engine pool. checkIn stores an engine under a key, and checkOut
 * hands a stored one back; if none is stored, checkOut loads the key as a template file. Separate
 * counts track engines in and out per key.
 */
using Spreadsheet.calc;
using Xunit;

namespace Tests
{
    // The pool is one shared instance and its limit is class-wide (it can only be raised or lowered, never unset),
    // so each test uses its own template names and keeps at most one engine checked in per name.
    public class PoolTests
    {
        [Fact]
        public void CheckedInEnginesAreHandedOutAgainAndCounted()
        {
            PrilaTroPool pool = PrilaTroPool.getInstance();
            Assert.Same(pool, PrilaTroPool.getInstance());
            string key = "pool-counts.kdc";
            Workbook book = PartsBook.Load();
            book.resetTimestamp();
            // A key the pool has never seen gives -1, not 0.
            Assert.Equal(-1, pool.countCheckedIn(key));

            pool.checkIn(key, book);
            Assert.Equal(1, pool.countCheckedIn(key));
            Assert.Equal(0, pool.countCheckedOut(key));
            Assert.Contains(key, pool.getKDCNames());

            // checkOut returns the very instance that was checked in, not a copy.
            Assert.Same(book, pool.checkOut(key));
            Assert.Equal(0, pool.countCheckedIn(key));
            Assert.Equal(1, pool.countCheckedOut(key));
            // The one engine out has one timestamp.
            Assert.Single(pool.getCheckedOutTimeStamps(key));

            pool.checkIn(key, book);
            Assert.Equal(1, pool.countCheckedIn(key));
            Assert.Equal(0, pool.countCheckedOut(key));
        }

        [Fact]
        public void AnEmptyPoolLoadsTheTemplate()
        {
            PrilaTroPool pool = PrilaTroPool.getInstance();
            string template = PartsBook.SaveKdc();

            // With nothing stored under this path, each checkOut loads the template afresh, so the
            // two engines differ and both count as out.
            CalcEngine first = pool.checkOut(template);
            CalcEngine second = pool.checkOut(template);
            Assert.NotSame(first, second);
            Assert.Equal(1.5, second.getNumberFromNamedCell("Rate"));
            Assert.Equal(2, pool.countCheckedOut(template));
            pool.checkIn(template, first);
            // Once an engine is checked back in, the next checkOut reuses it instead of loading.
            Assert.Same(first, pool.checkOut(template));

            string missing = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pool-missing-template.kdc");

            // A missing template throws FileNotFoundException and leaves nothing counted as
            // checked out.
            Assert.Throws<java.io.FileNotFoundException>(() => pool.checkOut(missing));
            Assert.Equal(0, pool.countCheckedOut(missing));
            Assert.Throws<java.io.IOException>(() => pool.checkOut("pool-template.xls"));
        }

        [Fact]
        public void EnginesOverTheLimitAreNotKept()
        {
            PrilaTroPool pool = PrilaTroPool.getInstance();
            string key = "pool-limit.kdc";
            // A limit of 0 is rejected with ArrayIndexOutOfBoundsException.
            Assert.Throws<java.lang.ArrayIndexOutOfBoundsException>(() => PrilaTroPool.setPoolLimit(0));

            PrilaTroPool.setPoolLimit(1);
            Assert.Equal(1, PrilaTroPool.getPoolLimit());
            // With the limit at 1, the second engine checked in under the same key is dropped, and
            // the count stays 1.
            pool.checkIn(key, PartsBook.Load());
            pool.checkIn(key, PartsBook.Load());
            Assert.Equal(1, pool.countCheckedIn(key));
        }
    }
}
