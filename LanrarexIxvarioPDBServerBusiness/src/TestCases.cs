/*
 * Lazily created single instance that holds one shared object each of LogOrder, OperationMessage,
 * ViewScaleContens and ViewObjectCollection.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class TestCases
    {
        #region Singleton

        TestCases() {}

        private static TestCases instance;

        public static TestCases Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TestCases();
                }

                return instance;
            }
        }

        #endregion

        /// <summary>
        /// These fields are built along with the instance, so every caller of Instance works on the
        /// same objects.
        /// </summary>
        public LogOrder logOrder = new LogOrder();
        public OperationMessage op = new OperationMessage();
        public ViewScaleContens scaleC = new ViewScaleContens();
        public ViewObjectCollection viewObjectCollection = new ViewObjectCollection();

    }
}
