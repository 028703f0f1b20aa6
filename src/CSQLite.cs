/*
 * Wraps one Mono.Data.Sqlite connection to a database file kept in the parent of the app's
 * persistent data folder. The connection is opened in the constructor and closed on disposal.
 * Callers can get a raw command from CreateCommand, which they execute and dispose themselves, or
 * use Query and NonQuery, which create and dispose the command internally.
 */
using UnityEngine;
using System.IO;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using SimpleJSON;

public class CSQLite : CBaseDisposable
{
	private string conn;
	private SqliteConnection dbconn;

	// SQLite 인스턴스 초기화
	public CSQLite(string filename)
	{
		string dbpath = string.Empty;
		
		dbpath = Application.persistentDataPath;
		// Keeps everything before the last '/', so the file sits one folder above
		// persistentDataPath; for example a/b/files becomes a/b.
		dbpath = dbpath.Substring(0, dbpath.LastIndexOf('/'));
		
		Debug.Log(" CSQLite Find Path : " + dbpath);
		if(!string.IsNullOrEmpty(dbpath)) {
			
			Debug.Log("CSQLITE Find ::: 1");
			conn = string.Format("URI=file:{0}/{1}", dbpath, filename);
			Debug.Log("CSQLITE Find ::: 2 = " + conn);
			dbconn = new SqliteConnection(conn);
			
			Debug.Log("CSQLITE Find ::: 3 = " + dbconn);
			
			if(dbconn == null)
			{
				Debug.Log("Null Exception DBCONN 받질못하였따");
			}
			else{
				Debug.Log("DBCONN Able");		
			}

			// The connection is opened once here and stays open until FreeManagedObjects closes
			// it.
			dbconn.Open();
			
			Debug.Log("SQLITE OPEN SUCCESS");
		}
	}

	// 리소스 정리
	protected override void FreeManagedObjects()
	{
		if (dbconn != null)
		{
			dbconn.Close();
		}
		dbconn = null;	
	}
	
	// SQLite query builder.
	public SqliteCommand CreateCommand(string qry)
	{
		SqliteCommand cmd = null;
		// Returns null once the connection was freed or never created; the caller owns the
		// returned command and disposes it.
		if (dbconn != null)
		{
			cmd = dbconn.CreateCommand();
			cmd.CommandText = qry;
		}
		return cmd;
	}
	
	// SQLite query - Select.
	public List<JSONNode> Query(string qry) {
		
		List<JSONNode> list = new List<JSONNode>();
		
		if(dbconn != null) {
			
			using (SqliteCommand dbcmd = dbconn.CreateCommand())
			{
				dbcmd.CommandText = qry;
				
				using (SqliteDataReader reader = dbcmd.ExecuteReader())
				{
					int fldcnt = reader.FieldCount;
					Debug.Log("fldcnt = " + fldcnt);
					while(reader.Read()) {
						
						// Each field of each row becomes its own single-key JSON object, so 2 rows
						// of 3 columns give 6 list entries, all values as invariant-culture
						// strings.
						for(int i = 0; i < fldcnt; i++) {
							
							JSONClass entry = new JSONClass();
							string value = System.Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture);
							
							entry[reader.GetName (i)] = value;
							list.Add (entry);
							
							Debug.Log(i + " ==> name = " + reader.GetName (i) + " = " + entry[reader.GetName (i)]);
						}
					}
					Debug.Log("" + list.Count + " " + list.ToString ());
				}
			}

		}
		return list;
	}
	
	// SQLite query - Not Query.
	public void NonQuery(string qry)
	{
		Debug.Log("CSQLite::NonQuey - " + qry);
		using (var dbcmd = dbconn.CreateCommand())
		{
			
			dbcmd.CommandText = qry;
			dbcmd.ExecuteNonQuery();
		}
	}
	
}
