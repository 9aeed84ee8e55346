using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
	/// <summary>
	/// Hands out ids for IO messages and alarms raised at run time: 1, 2, 3, ... for the life of
	/// the process, starting again at 1 after int.MaxValue. Thread safe.
	/// </summary>
	public class UniqueIdCreater
	{
		private static UniqueIdCreater instance = null;
		private static object syncObj = new object();
		private int lastId = 0;

		private UniqueIdCreater()
		{
		}

		public static UniqueIdCreater Instance
		{
			get
			{
				lock (syncObj)
				{
					if (instance == null)
						instance = new UniqueIdCreater();

					return instance;
				}
			}
		}

		public int getUniqueId()
		{
			lock (syncObj)
			{
				if (lastId == int.MaxValue)
					lastId = 0;

				lastId++;
				return lastId;
			}
		}
	}
}
