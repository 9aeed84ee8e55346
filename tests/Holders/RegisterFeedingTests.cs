/*
 * Inserts pen 901 in section 92 and builds batch 9301 on scale 1 only in memory. It schedules
 * deletion of the componentpersection and logbatch rows that feeding writes. Feeding 10 kg is
 * expected to log the amount off the batch and onto the pen, lower the batch's SumKg, and add the
 * amount and its nutrients to the section. It is also expected to split the amount over the
 * batch's components. If the store fails, the test expects the batch, the section and the log to
 * stay unchanged.
 */
using System.Data;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace HolderTests
{
    /// <summary>
    /// Pen 901 in section 92 fed 10 kg of batch 9301 (100 kg on scale 1: 88 % dry matter, 17 %
    /// protein, 5 g/kg phosphorus; components 71 and 72 at 30 and 10 kg).
    /// </summary>
    [Collection("IXVARIO.GDB")]
    public class RegisterFeedingTests : HolderTest
    {
        private readonly Scale scale = new Scale();
        private readonly Batch batch = new Batch();

        public RegisterFeedingTests()
        {
            Assert.True(ProcessControllerHolder.Instance.loadProcessControllers());
            // Insert's cleanup deletes pen rows by id 901 and section rows by id 92.
            Insert("pen", "id, tid, recstatus, name, deviation, fk_section_id", 901, 9101, 0, "P901", "+", 92);
            Insert("section", "id, tid, recstatus, name", 92, 9201, 0, "S92");
            // These rows come only from registerFeeding, so no Insert registers them;
            // DeleteAtDispose also clears any left over from an aborted run.
            DeleteAtDispose("componentpersection", "fk_section_id", 92);
            DeleteAtDispose("logbatch", "fk_tobatch_id", 9301);
            Assert.True(PenHolder.Instance.loadSows());
            Assert.True(PenHolder.Instance.loadPens());
            Assert.True(SectionHolder.Instance.loadSections());

            batch.BatchNo = 9301;
            batch.RemotePcId = 1;
            batch.SumKg = 100;
            batch.Ana_v_3 = 88;
            batch.Ana_v_4 = 17;
            batch.Ana_v_7 = 5;
            batch.BatchConsistOfHT[1] = new BatchConsistOf(0, 30, 71);
            batch.BatchConsistOfHT[2] = new BatchConsistOf(0, 10, 72);
            scale.Id = 1;
            // registerFeeding reaches the batch through the scale, so the tests read batch.SumKg
            // to see its effect.
            scale.ActualContentBatch = batch;
        }

        public override void Dispose()
        {
            base.Dispose();
            PenHolder.Instance.loadPens();
            SectionHolder.Instance.loadSections();
        }

        private Result Feed()
        {
            // A clone, so setting DistributionQuantityKg leaves the cached pen as it was.
            Pen pen = ((Pen)PenHolder.Instance.getPen(901).EntityObject).clone();
            pen.DistributionQuantityKg = 10;
            // The final 12 is expected back as calcfeedamount on the pen's log row.
            return BatchHolder.Instance.registerFeeding(pen, scale, null, null, 0, 0, 12);
        }

        [Fact]
        public void FeedingLogsTheAmountOffTheBatchAndToThePenAndAddsItToTheSection()
        {
            Assert.True(Feed().Succeed);

            // 100 kg less the 10 kg fed.
            Assert.Equal(90, batch.SumKg);
            DataTable logs = Select("SELECT actualamount, fk_scale_id, fk_ifpen_id, calcfeedamount FROM logbatch WHERE fk_tobatch_id = @p0 ORDER BY actualamount", 9301);
            // Ordered by amount, the negative row comes first: 10 kg off the batch on scale 1 with
            // no pen; the pen's row follows with scale 0, pen 901 and 12.
            Assert.Equal(new object[] { -10m, 1, 0 }, new[] { logs.Rows[0][0], logs.Rows[0][1], logs.Rows[0][2] });
            Assert.Equal(new object[] { 10m, 0, 901, 12m }, logs.Rows[1].ItemArray);
            Section section = (Section)SectionHolder.Instance.getSection(92).EntityObject;
            // From the 10 kg fed: 88 % dry matter gives 8.8, 17 % protein 1.7, and 5 g/kg
            // phosphorus 50 g, i.e. 0.05.
            Assert.Equal(new[] { 10, 8.8, 1.7, 0.05 }, new[] { section.SumAmount, section.SumDrymatter, section.SumRawProtein, section.SumPhosphorus });
            Assert.Equal(new object[] { 10.0, 8.8, 1.7, 0.05 }, Single("SELECT sumamount, sumdrymatter, sumrawprotein, sumphosphorus FROM section WHERE id = @p0", 92));
            DataTable shares = Select("SELECT fk_component_id, amount FROM componentpersection WHERE fk_section_id = @p0 ORDER BY fk_component_id", 92);
            // The 10 kg is split by the components' 30:10 ratio, giving 7.5 and 2.5, not by their
            // share of the 100 kg batch, which would give 3 and 1.
            Assert.Equal(new object[] { 71, 7.5, 72, 2.5 }, new[] { shares.Rows[0][0], shares.Rows[0][1], shares.Rows[1][0], shares.Rows[1][1] });
        }

        [Fact]
        public void AFailedStoreLeavesTheBatchAndTheSectionAsTheyWere()
        {
            // With the logbatch generator row renamed, the test expects the store to fail.
            Exec("UPDATE idgenerator SET generatorkey = @p0 WHERE generatorkey = @p1", "logbatch-off", "logbatch");
            try
            {
                Assert.False(Feed().Succeed);
            }
            finally
            {
                // In finally, so the name is restored even if the assert throws; Dispose restores
                // generators by their key and would miss the renamed row.
                Exec("UPDATE idgenerator SET generatorkey = @p0 WHERE generatorkey = @p1", "logbatch", "logbatch-off");
            }
            // Still 100 kg and no section amount: the failed feeding changed neither the batch nor
            // the cached section.
            Assert.Equal(100, batch.SumKg);
            Assert.Equal(0, ((Section)SectionHolder.Instance.getSection(92).EntityObject).SumAmount);
            Assert.Empty(Select("SELECT tid FROM logbatch WHERE fk_tobatch_id = @p0", 9301).Rows);
        }
    }
}
