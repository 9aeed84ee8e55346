/*
 * Inserts pen 901 with row tid 9101, with both timestamps set ten days back. Process controllers
 * and system settings load first, then sows and pens. The logged update is expected to keep the
 * cached pen object, move it to a new row and chain the rows by nexttid and prevtid. cleanupPen
 * then drops the old row. The unlogged update is expected to overwrite row 9101. Insert's cleanup
 * deletes by the first column, id, so every row written for pen 901 goes at Dispose, and the base
 * class resets the id generators that the new tid came from.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace HolderTests
{
    /// <summary>
    /// Pen 901 (row tid 9101), last changed ten days ago, so its history rows are past the
    /// cleanup limit.
    /// </summary>
    [Collection("IXVARIO.GDB")]
    public class PenHolderTests : HolderTest
    {
        public PenHolderTests()
        {
            Assert.True(ProcessControllerHolder.Instance.loadProcessControllers());
            Assert.True(SystemSettingsHolder.Instance.loadSystemSettings());
            // Ticks, not a date, is what the pen's oprdatotid and retdatotid columns receive.
            long tenDaysAgo = DateTime.Now.AddDays(-10).Ticks;
            Insert("pen", "id, tid, recstatus, name, deviation, oprdatotid, retdatotid", 901, 9101, 0, "P901", "+", tenDaysAgo, tenDaysAgo);
            Assert.True(PenHolder.Instance.loadSows());
            Assert.True(PenHolder.Instance.loadPens());
        }

        public override void Dispose()
        {
            base.Dispose();
            // After base.Dispose has deleted the rows, reloading drops pen 901 from the singleton.
            PenHolder.Instance.loadPens();
        }

        private static Pen Renamed(Pen cached)
        {
            // A clone, so the cached pen changes only when the holder applies the update.
            Pen pen = cached.clone();
            pen.Name = "renamed";
            return pen;
        }

        [Fact]
        public void UpdateWithLogKeepsTheOldRowAsHistoryThatCleanupDeletes()
        {
            Pen cached = (Pen)PenHolder.Instance.getPen(901).EntityObject;

            // true asks updatePen to keep a log, i.e. a history row.
            Assert.True(PenHolder.Instance.updatePen(new Result(Renamed(cached)), true).Succeed);
            // Same object: the holder updates the cached pen in place rather than replacing it.
            Assert.Same(cached, PenHolder.Instance.getPen(901).EntityObject);
            Assert.Equal("renamed", cached.Name);
            Assert.NotEqual(9101, cached.Tid);
            // The old row 9101 is marked REPLACED and its nexttid points at the new row.
            Assert.Equal(new object[] { (int)RecStatus.REPLACED, cached.Tid },
                Single("SELECT recstatus, nexttid FROM pen WHERE tid = @p0", 9101));
            // The new row is current (recstatus 0) and its prevtid points back at 9101.
            Assert.Equal(new object[] { 0, 9101, "renamed" },
                Single("SELECT recstatus, prevtid, name FROM pen WHERE tid = @p0", cached.Tid));

            // The history row is ten days old, so cleanup removes it and only the new tid is left
            // for id 901.
            Assert.True(PenHolder.Instance.cleanupPen());
            Assert.Equal(new object[] { cached.Tid }, Single("SELECT tid FROM pen WHERE id = @p0", 901));
            Assert.True(PenHolder.Instance.loadPens());
            Assert.Equal("renamed", ((Pen)PenHolder.Instance.getPen(901).EntityObject).Name);
        }

        [Fact]
        public void UpdateWithoutLogOverwritesTheRow()
        {
            Pen cached = (Pen)PenHolder.Instance.getPen(901).EntityObject;

            // Without a log, no new row is written.
            Assert.True(PenHolder.Instance.updatePenWithOutLog(Renamed(cached)));
            // Tid stays 9101 because the row is overwritten in place.
            Assert.Equal(9101, cached.Tid);
            Assert.Equal(new object[] { 9101, "renamed" }, Single("SELECT tid, name FROM pen WHERE id = @p0", 901));
        }
    }
}
