/*
 * Collects client error reports and uploads them to the API. Report filters by the log level
 * bitmask and only queues a row of values. Reporting, started once through StartReport, moves the
 * queue into a local SQLite table. It then posts one stored row at a time as JSON and deletes each
 * row only after a successful post. After ten seconds it starts itself again. sqlitelock
 * serializes database use with disposal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using Mono.Data.Sqlite;
using System;
using System.Text;

public class CrashReport : CBaseDisposable
{
	// Error codes of code group 1 (Facebook sign-in), as ButtonFunction sends them by number.
	public enum EDomainCode
	{
		SNS_FACEBOOK_LOGIN = 1,
		SNS_FACEBOOK_LOGIN_USER_CANCEL = 2,
		SNS_FACEBOOK_FIRENDS_PGRANT = 3,
	}

	// Error codes of code group 2 (asset bundles), by the class that reports; SimpleWebClient sends 32.
	public enum BUGREPORT_CLASSNAME
	{
		eCLASS_ASSETBUNDLEMANAGER = 31,
	}

	const string INSERT_QUERY = "INSERT INTO log ( api,errorcode,language,message,platform,save_date,userid,version,conn_code,codegroup,lobby_domain) VALUES (@p1, @p2, @p3, @p4, @p5, datetime('now'), @p6, @p7, @p8, @p9, @p10);";

	CSQLite		sqlite				= null;


	int			loglevel;

	System.Object sqlitelock = new System.Object();
	Dictionary<string, string> postHeader = new Dictionary<string, string> ();

	Queue<object[]> queue = new Queue<object[]>();

	bool		isReporting			= false;

public CrashReport ()
	{
	lock( sqlitelock)
		{
		this.sqlite  = new CSQLite("crashreport.db");
		sqlite.NonQuery("CREATE TABLE IF NOT EXISTS log(seq Integer NOT NULL PRIMARY KEY AUTOINCREMENT,platform Integer,language Integer,version Text,api Text,userid Text,errorcode Integer,message Text,save_date DateTime,lobby_domain Text, codegroup Integer, conn_code Integer);");
		}

		// The default 0xFFFF lets any code group with a bit in the low 16 through.
		loglevel = PlayerPrefs.GetInt("loglevel", 0xFFFF);
		postHeader.Add("Content-Type", "application/json");
	}

	override protected void FreeManagedObjects ()
	{
	lock(sqlitelock)
		{
		if(sqlite != null)
			{
			sqlite.Dispose();
			sqlite = null;
			}
		}
	}

	public void		SetLogLevel(int loglevel)
	{
		PlayerPrefs.SetInt ("loglevel", loglevel);
		this.loglevel = loglevel;
	}

public void		Report(string api, int codegroup, int errorcode, string message)
	{
	Debug.Log(DateTime.Now + " CrashReport::Report(" + codegroup + ", " + errorcode + ", " + message + " ) log flag = " + this.loglevel);
	// Code groups act as bits: group 2 under log level 1 gives 2 & 1 = 0, so it is dropped.
	if ((codegroup & this.loglevel) == 0)
		{
		return;
		}

	object[] values = new object[]
		{
		  api
		, errorcode
		, ClientInfo.Instance._nLangType
		, message
		, ClientInfo.Instance.GetPlatform()
		, GlobalData.g_UserID
		, AndroidManager.Instance.GetBundleVersion()
		, AndroidManager.Instance.mgasclient.ApiUrl == GlobalDefine._szApiUrlAlpha? 2: 1			// if live then "1" else "2"
		, codegroup
		, N_GData.instance.getFastestServerIP(N_GData.instance.originLobbyIP)
		};

	queue.Enqueue(values);
	}

	IEnumerator	Reporting()
		{
		int seq = 0;

		while (queue.Count > 0)
			{
			lock(sqlitelock)
				{
				object[] values = queue.Dequeue();
				using (SqliteCommand insertCmd = this.sqlite.CreateCommand(INSERT_QUERY))
					{
					if (insertCmd != null)
						{
						for (int i = 0; i < values.Length; i++)
							insertCmd.Parameters.AddWithValue("@p" + (i + 1), values[i] ?? string.Empty);
						insertCmd.ExecuteNonQuery();
						}
					}
				}
			}

		seq = 0;
		JSONClass postForm = new JSONClass();
		postForm["did"] = AndroidManager.Instance.GetDeviceID2();
		string url = AndroidManager.Instance.mgasclient.ApiUrl + "Log/ClientError/v2/add";

		int reportCnt = 0;
		// Sends one row per pass and stops when no row is read or a post fails. A failed row stays
		// in the table for the next run.
		do
			{
			seq = 0;
			string qry = "SELECT * FROM log LIMIT 1;";
			lock(sqlitelock)
				{
				SqliteCommand cmd = sqlite.CreateCommand(qry);
				if (cmd != null)
					{
					using (SqliteDataReader reader = cmd.ExecuteReader())
						{
						// pack a row to send
						if (reader != null && reader.HasRows)
							{
							if(reader.Read())
								{
								seq = reader.GetInt32(0);
								postForm["platform"] = string.Empty + reader.GetInt32(1);
								postForm["language"] = string.Empty + reader.GetInt32(2);
								postForm["version"] = string.Empty + reader.GetString(3);
								postForm["apiName"] = string.Empty + reader.GetString(4);
								postForm["userId"] = string.Empty + reader.GetString(5);
								postForm["errorCode"] = string.Empty + reader.GetInt32(6);
								postForm["message"] = string.Empty + reader.GetString(7);
								DateTime save_date = reader.GetDateTime(8);
								DateTime now = DateTime.UtcNow;
								// Age of the entry in seconds, since both times are UTC.
								long seconds = (long) (now - save_date).TotalSeconds;
								postForm["time"] = string.Empty + seconds;
								postForm["connType"] = string.Empty + reader.GetString(9);
								postForm["groupCode"] = string.Empty + reader.GetInt32(10);
								postForm["connCode"] = string.Empty + reader.GetInt32(11);
								}
							}
						}
					cmd.Dispose();
					}
				else
					{
					Debug.Log("CrashReport::Reporting() cmd = null");
					}
				}

			if( seq > 0)
				{
				byte[] form = Encoding.UTF8.GetBytes(postForm.ToString());					// WWWForm class is not supported in .net 2.0
				using (WWW www = new WWW(url, form, postHeader))
					{
					while (!www.isDone)
						yield return 0;

					if( string.IsNullOrEmpty(www.error) == false)
						{
						Debug.LogWarning("CrashReport::Reporting() : " + url + " " + postForm.ToString() + " : report failed : " + www.error);
						seq = 0;
						}
					else
						{
						reportCnt++;
						}
					}

				if( seq > 0)		// if reported,,,delete that log
					{
					// Deleting only after success keeps failed reports for retry.
					qry = string.Format("DELETE FROM log WHERE seq='{0}';", seq);
					lock(sqlitelock)
						{
						this.sqlite.NonQuery(qry);
						}
					}
				}
			
			yield return 0;
			}
		while(seq > 0);

		if (reportCnt > 0)
			{
			AndroidManager.Instance.NSLog("CrashReport::Reporting() : reported " + reportCnt + " report(s).");
			}

		yield return new WaitForSeconds(10);
		// Restarts itself as a new coroutine, so reporting keeps polling every ten seconds;
		// isReporting stays true throughout.
		AndroidManager.Instance.StartCoroutine(Reporting());
		}


	public void StartReport ()
		{
		if (isReporting)
			{
			AndroidManager.Instance.NSLog("CrashReport::StartReport() : already running ... ");
			return;
			}
		isReporting = true;

		try
			{
			AndroidManager.Instance.StartCoroutine(Reporting());
			}
		catch (Exception)
			{
			}
		}
}
