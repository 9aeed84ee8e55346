/*
 * Keeps a shared in-memory table of transfer ids, keyed by id, and issues new ids from the
 * database generator. Each method that touches the table or the database holds the DatabaseLock
 * instance lock. cleanupTransferId deletes stored ids, empties the table, then refills it through
 * loadTransferId.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class TransferIdHolder
    {
		static TransferIdHolder instance;
		
		// Data access components.
		LoadStatements loadStatement = new LoadStatements();
		InsertStatements insertStatement = new InsertStatements();
		UpdateStatements updateStatement = new UpdateStatements();
		DeleteStatements deleteStatement = new DeleteStatements();

		Hashtable transferIdHT = new Hashtable();

      private TransferIdHolder()
		{
		}

		public static TransferIdHolder Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new TransferIdHolder();
				}
				return instance;
			}
		}

		public long getTransferId()
		{
			lock (DatabaseLock.Instance)
			{
				try
				{
					long transferId = Connection.Instance.generateIdNo("transferid");
					return transferId;
				}
				catch (Exception)
				{
					// -1 signals that id generation failed, so callers must check for it before
					// use.
					return -1;
				}
			}
		}

		public void addNewTransferId(TransferId newTransferId)
		{
			lock (DatabaseLock.Instance)
			{
				try
				{
					// Hashtable.Add throws on a duplicate id, and only the message is kept in the
					// new exception.
					transferIdHT.Add(newTransferId.Id, newTransferId);
				}
				catch (Exception ex)
				{
					throw new Exception(ex.Message);
				}
			}
		}

		public bool checkTransferId(long transferId)
		{
			TransferId tmpTransferId = null;

			lock (DatabaseLock.Instance)
			{
				tmpTransferId = (TransferId)transferIdHT[transferId];
			}

			if ( tmpTransferId != null )
			{
				return true; // already exist.
			}
			else
			{
				return false; // don't exist
			}
		}

		public bool loadTransferId()
		{
			lock (DatabaseLock.Instance)
			{
				try
				{
					// The whole table is replaced, and if loading throws, the previous table stays
					// in place.
					transferIdHT = loadStatement.loadAllTransferId();
				}
				catch (Exception)
				{
					return false;
				}
			}
			return true;
		}


		public bool cleanupTransferId()
		{
			lock (DatabaseLock.Instance)
			{
				LogToFile.Instance.logALineToFile("Start of cleanupTransferId-function.", false);

				try
				{
					deleteStatement.cleanupTransferId();
					transferIdHT.Clear();
					// The lock is re-entered on the same thread, which C# monitors allow. If the
					// reload fails, the table stays empty.
					if (!loadTransferId())
					{
						return false;
					}
				}
				catch ( Exception e )
				{
					LogToFile.Instance.logALineToFile(e.StackTrace, true);					
					return false;
				}
			}
			return true;
		}
	}
}
