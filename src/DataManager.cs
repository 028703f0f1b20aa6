/*
 * Fetches slot pay tables. DownloadTableData maps a slot game type to a table name, and
 * CheckDestination downloads that table's text file from the FTP base URL once Unity's cache is
 * ready. initTableData then stores the text and parses it, so node_list holds the JSON child named
 * after the table, and getPayIndexValue reads string values from node_list by key and list index.
 * Each download replaces the stored data, so only the last table fetched is held.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;


public class DataManager : MonoBehaviour {
	// 싱글톤
	private static DataManager _instance = null;
    public Dictionary<string, string> m_tableData;
    public JSONNode node_list;

    /// <summary>
    /// Finds an existing DataManager or, failing that, creates one on a new GameObject that is kept
    /// across scene loads.
    /// </summary>
    public static DataManager Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(DataManager)) as DataManager;
                if (!_instance)
                {
                    var obj = new GameObject { name = "DataManager" };
                    _instance = obj.AddComponent(typeof(DataManager)) as DataManager;
                    DontDestroyOnLoad(_instance);
                }
            }
            return _instance;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    #region perpose get paytable data
    /// <summary>
    /// A game type with no case leaves the name empty, and CheckDestination then stops without
    /// downloading.
    /// </summary>
    public void DownloadTableData(MD_CLIENTTYPE_ID gameType)
    {
        string tableName = string.Empty;
        switch (gameType)
        {
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL65:
                tableName = "table_element";
                break;
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL66:
                tableName = "table_pirate";
                break;
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL67:
                tableName = "table_wild";
                break;
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL68:
                tableName = "table_galaxy";
                break;
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL69:
                tableName = "table_candy";
                break;
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL70:
                tableName = "table_tot";
                break;
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL71:
                tableName = "table_bnb";
                break;
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL72:
                tableName = "table_tom";
                break;

            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL73:
                tableName = "table_df";
                break;

            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HERO_SLOT:
                tableName = "table_hero";
                break;
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_CLASSIC_SLOT:
                tableName = "table_classic";
                break;
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SOCIAL_SLOT:
                tableName = "table_ss";
                break;
            case MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ZOOPANG_SLOT:
                tableName = "table_pang";
                break;
        }

        StartCoroutine(CheckDestination(tableName));
    }
    IEnumerator CheckDestination(string tableName)
    {
        if (string.IsNullOrEmpty(tableName))
            yield break;

        // Waits frame by frame until Caching.ready before starting the download.
        while (!Caching.ready)
            yield return null;

        string filePath = string.Format("{0}/assetbundle/paytable/{1}.txt", GlobalDefine._szFtpUrl, tableName);
        Debug.Log("deistination path:" + filePath);

        using (WWW www = new WWW(filePath))
        {
            yield return www;

            // On a download error, the error is logged and the stored table is left as it was.
            if (www.error != null)
            {
                Debug.LogError("ERROR: " + www.error);
                yield break;
            }

            initTableData(tableName, www.text);
        }
    }

    private void initTableData(string tableName, string data)
    {
        // A new dictionary is made on each call, so the previous table's text is dropped.
        m_tableData = new Dictionary<string, string>();
        m_tableData.Add(tableName, data);

        // to SIMPLEJSON
        string strJson = getData(tableName);

        SimpleJSON.JSONNode readNode = SimpleJSON.JSON.Parse(strJson);
        node_list = readNode[tableName];
    }

    /// <summary>
    /// m_tableData is created by initTableData, so this needs a finished download. An unknown key
    /// gives an empty string.
    /// </summary>
    public string getData(string dataKey)
    {
        if (m_tableData.ContainsKey(dataKey) == true)
            return m_tableData[dataKey];

        return string.Empty;
    }

    /// <summary>
    /// Reads from node_list only. Example: keyIdx "3" with listIdx 1 returns the second element of
    /// the array stored under key "3". Any exception while reading the element gives an empty
    /// string.
    /// </summary>
    public string getPayIndexValue(string tableName, string column, string keyIdx, int listIdx = 0)
    {
        if (node_list != null && node_list[keyIdx] != null && node_list[keyIdx].AsArray != null)
        {
            try
            {
                return (string)node_list[keyIdx].AsArray[listIdx];
            }
            catch (Exception) { }
        }

        return string.Empty;
    }
    #endregion
}
