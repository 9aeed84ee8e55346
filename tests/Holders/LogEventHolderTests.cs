/*
 * Builds log events from an entity and a changed clone through LogEventHolder.generateLogEvent,
 * with no database. The test expects the entry type to follow the kind of the changed value (text,
 * integer or double). It expects the event to name the property, the entity's kind and id, and for
 * a curve point its curve as parent. The last argument comes back as RetAf. A clone with no change
 * gives no event.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace HolderTests
{
    public class LogEventHolderTests
    {
        [Fact]
        public void AChangeLogsItsValueByKindOnTheEntityAndItsParentAndNoChangeLogsNothing()
        {
            Pen pen = new Pen();
            pen.Id = 5;
            pen.Name = "old";
            // Each clone differs from pen in exactly one property: Name for renamed, Days for
            // older.
            Pen renamed = pen.clone();
            renamed.Name = "new";
            Pen older = pen.clone();
            older.Days = 7;
            CurvePoint point = new CurvePoint();
            point.Id = 3;
            // FK_Curve_ID is expected back as the parent's id in Int2, next to Enum3 CURVE.
            point.FK_Curve_ID = 4;
            CurvePoint heavier = point.clone();
            heavier.Weight = 2.5;

            LogEvent text = LogEventHolder.Instance.generateLogEvent(pen, renamed, 1);
            Assert.Equal(LOGEVENT_ENTRY_TYPE.PROPERTY_enum1_HAS_BEEN_CHANGED_FROM_string1_TO_string2_ON_enum2_NO_int1, text.LogEntryType);
            // Int1 is the pen's Id 5, String1 and String2 the old and new names, and RetAf the 1
            // passed as the last argument.
            Assert.Equal(new object[] { LOGEVENT_ENUM_DESCRIPTION.NAME, LOGEVENT_ENUM_DESCRIPTION.PEN, 5, "old", "new", 1 },
                new object[] { text.Enum1, text.Enum2, text.Int1, text.String1, text.String2, text.RetAf });

            LogEvent number = LogEventHolder.Instance.generateLogEvent(pen, older, 1);
            Assert.Equal(LOGEVENT_ENTRY_TYPE.PROPERTY_enum1_HAS_BEEN_CHANGED_FROM_int3_TO_int4_ON_enum2_NO_int1, number.LogEntryType);
            // Int3 is 0 because the original pen's Days was never set, and Int4 is the clone's 7.
            Assert.Equal(new object[] { LOGEVENT_ENUM_DESCRIPTION.DAYS, 0, 7 }, new object[] { number.Enum1, number.Int3, number.Int4 });

            LogEvent onParent = LogEventHolder.Instance.generateLogEvent(point, heavier, 1);
            Assert.Equal(LOGEVENT_ENTRY_TYPE.PROPERTY_enum1_HAS_BEEN_CHANGED_FROM_double1_TO_double2_ON_enum2_NO_int1_ON_enum3_NO_int2, onParent.LogEntryType);
            // The doubles come last here: Double1 is 0.0 (Weight never set on point) and Double2
            // the clone's 2.5.
            Assert.Equal(new object[] { LOGEVENT_ENUM_DESCRIPTION.WEIGHT, LOGEVENT_ENUM_DESCRIPTION.CURVEPOINT, 3, LOGEVENT_ENUM_DESCRIPTION.CURVE, 4, 0.0, 2.5 },
                new object[] { onParent.Enum1, onParent.Enum2, onParent.Int1, onParent.Enum3, onParent.Int2, onParent.Double1, onParent.Double2 });

            // A fresh clone of pen changes no property, so the expected result is null rather than
            // an empty event.
            Assert.Null(LogEventHolder.Instance.generateLogEvent(pen, pen.clone(), 1));
        }
    }
}
