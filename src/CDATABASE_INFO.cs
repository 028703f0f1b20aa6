/*
 * Pairs an opened CSQLite database with an optional key string; disposing it disposes and drops
 * the connection.
 */
using UnityEngine;

public class CDATABASE_INFO : CBaseDisposable
{

	public CSQLite sqlite;
	public string key;
	
	public CDATABASE_INFO(string dbname, string key=null)
	{
		sqlite = new CSQLite(dbname);
		this.key = key;
	}
	
	protected override void FreeManagedObjects()
	{
		if (this.sqlite != null)
		{
			sqlite.Dispose();
			this.sqlite = null;
		}
	}
	
}
