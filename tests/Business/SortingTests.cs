/*
 * Checks the two orderings the business entities provide: mixture components by component id, and
 * curve points by point number. The curve comparer treats anything that is not a point as equal.
 */
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace Business.Tests
{
    // Mixture components are weighed in component order, curve points are walked in point order.
    public class SortingTests
    {
        [Fact]
        public void MixtureComponents_SortByComponentId()
        {
            MixesConsistOfList_Adv list = new MixesConsistOfList_Adv();
            // The ids are added out of order (12, 3, 7), so sort has to move every item.
            foreach (int componentId in new[] { 12, 3, 7 })
            {
                MixesConsistOf item = new MixesConsistOf();
                item.FK_Component_ID = componentId;
                list.Add(item);
            }

            list.sort();

            Assert.Equal(new[] { 3, 7, 12 }, new[] { list[0].FK_Component_ID, list[1].FK_Component_ID, list[2].FK_Component_ID });
        }

        [Fact]
        public void CurvePoints_SortByPointNo_OtherObjectsCompareEqual()
        {
            ArrayList points = new ArrayList();
            foreach (int pointNo in new[] { 4, 1, 3, 2 })
            {
                // The second argument is the point number the comparer orders by; the points are
                // added as 4, 1, 3, 2.
                points.Add(new CurvePoint(pointNo + 10, pointNo, 0, 0, 0, 0, pointNo * 7, 0, 0, 50, 1, 0, 0, 0));
            }

            points.Sort(new CurvePointIComparer());

            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(i + 1, ((CurvePoint)points[i]).PointNo);
            }
            // Comparing a point with a string gives 0 instead of throwing.
            Assert.Equal(0, new CurvePointIComparer().Compare(points[0], "not a point"));
        }
    }
}
