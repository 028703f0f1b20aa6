/*
 * Measures latency to a set of servers and picks the fastest usable one as the connection target.
 * The constructor parses and resolves the server list. Run builds one record per server, asks a
 * web service for each server's TCP time and starts an endless coroutine. Each cycle pings every
 * server in several ten-second rounds and reports the best round ping to the antenna display. It
 * then averages TCP plus ping per server and chooses the lowest average that passes the loss and
 * time limits. Records are matched to servers by list index, so both lists must keep the same
 * order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net;
using System.Net.Sockets;
using System.Linq;


public class PingCheck : CBaseDisposable {

    List<IpPortData> domainList;
    List<PingData> pingDatas;
	
	
    /// <summary>
    /// Rounds per cycle. limitPingTime caps the averaged TCP-plus-ping time, and limitLossCnt caps
    /// the lost rounds a server may have in checkFastestIp.
    /// </summary>
    public static int loopCount = 6;
    public static long limitPingTime = 600;
    public static int limitLossCnt = 1;

	public PingCheck(string[] p_domainList) {
        pingDatas = null;

		domainList = new List<IpPortData>();
		for(int i=0; i< p_domainList.Length; i++)
		{
			 
			// Each entry is host;port;type. Fewer than three fields, or a non-numeric port or
			// type, throws here.
			string[] data = p_domainList[i].Split(new string[] { ";" }, StringSplitOptions.None);
			 
			 
			 
			IpPortData ipPortData = new IpPortData();
            ipPortData.dns = data[0];
			ipPortData.port = int.Parse(data[1]);
			ipPortData.serverType = int.Parse(data[2]);
			
			domainList.Add(ipPortData);
		}
		
		IPAddress ipAddress = null;
		// Walks backwards so RemoveAt does not shift entries not yet visited. Resolution tries DNS
		// first and takes its first address, then parses the text as a literal IP. Unresolved
		// entries and entries whose first address is IPv6 are dropped.
		for (int i = domainList.Count-1; 0 <= i; i--) {
			ipAddress = null;
			try {
				ipAddress = System.Net.Dns.GetHostAddresses(domainList[i].dns)[0];
			} catch (Exception ex) {
			}
			
			if (ipAddress == null) {
				try {
					ipAddress = System.Net.IPAddress.Parse(domainList[i].dns);
				} catch (Exception ex) {
				}
			}
			
            // 여기서... V6 만 넘어오면 그냥 지워 버린다.
			if (ipAddress == null || ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6) {
				domainList.RemoveAt(i);
			}
			else if (ipAddress != null) {
				domainList[i].ipName = ipAddress.ToString();
			}
		}
	}


    class IpPortData
    {
        public string dns;
        public string ipName;
        public int port;
		public int serverType;	//0:에뮬,1:본섭,2:중계
		public IEnumerator coroutine;
	}

    class PingData
    {
        IpPortData serverData;
        /// <summary>
        /// One slot per round; -1 means no reply was recorded.
        /// </summary>
        public long[] pingTimes;
        public int lossCount;
        /// <summary>
        /// Stays -1 until the web service reports a TCP time for this server.
        /// </summary>
        public long tcpTime;
        public long avgAccessTimes;
        Ping ping;

		public PingData()
		{
			this.lossCount = 0;
			this.tcpTime = -1;
			this.avgAccessTimes = 0;
			this.pingTimes = null;
			this.ping = null;
		}

		public void Initialize(IpPortData p_serverData)
        {
            serverData = p_serverData;
            if (pingTimes == null)
            {
                pingTimes = new long[PingCheck.loopCount];
            }

            for (int i = 0; i < PingCheck.loopCount; i++)
            {
                pingTimes[i] = -1;
            }
        }

        public IEnumerator iePingCheck(int p_CheckIdx)
        {
			// Drops a ping still held from an earlier round before starting a new one.
			if (ping != null)
			{
				ping.DestroyPing();
				ping = null;
			}
			
            ping = new Ping( serverData.ipName );

            // Polls once per frame. If the coroutine is stopped first, the slot keeps -1 and
            // counts as a loss.
            do
                yield return 0;
            while (!ping.isDone);

            pingTimes[p_CheckIdx] = ping.time;
            ping = null;
        }

        public void calcData()
        {
            // A round counts as lost if it has no ping or the server has no TCP time. Example:
            // tcpTime 20 and pings 30, 50, -1, 40, -1, 60 give 2 losses and an average of
            // (50+70+60+80)/4 = 65.
            for (int i = 0; i < pingTimes.Length; i++)
            {
                if (tcpTime == -1 || pingTimes[i] == -1)
                {
                    lossCount++;
                }
                else
                {
                    avgAccessTimes += (tcpTime + pingTimes[i]);
                }
            }

            // When every round is lost there is no division and the average stays 0. With the
            // defaults, such a server then fails the loss limit.
            if (pingTimes.Length != lossCount)
            {
                avgAccessTimes = avgAccessTimes / (pingTimes.Length - lossCount);
            }
        }

        /// <summary>
        /// tcpTime is kept across cycles, since the web service is asked only once, in Run.
        /// </summary>
        public void clear()
        {
            lossCount = 0;
            avgAccessTimes = 0;
            for (int i = 0; i < PingCheck.loopCount; i++)
            {
                pingTimes[i] = -1;
            }
        }

        public void writeLog(int p_checkIdx)
        {
            Debug.Log(DateTime.Now + "loc : " + serverData.ipName + "의 응답, index : " + p_checkIdx + ", ping : " + pingTimes[p_checkIdx]);
        }
    }

	

	protected override void FreeManagedObjects() { }



    IEnumerator checkRelayServer;

    public void Run()
    {
        // Built once, in domainList order, so index j refers to the same server in both lists.
        if (pingDatas == null)
        {
            pingDatas = new List<PingData>();
            for (int j = 0; j < domainList.Count; j++)
            {
                PingData pingData = new PingData();
                pingData.Initialize(domainList[j]);
                pingDatas.Add(pingData);
            }
        }
        
        Debug.Log("test Coroutine - Run() 1 " + System.DateTime.Now);
        // Requested before the cycle starts. Until its reply arrives, every server's tcpTime is -1
        // and all rounds count as lost.
        checkRelayToOriginSV();
        checkRelayServer = ieCheckRelayServer();
        AndroidManager.Instance.StartCoroutine(checkRelayServer);
        Debug.Log("test Coroutine - Run() 2 " + System.DateTime.Now);
     }

    IEnumerator ieCheckRelayServer()
    {
        while (true)
        {
            // Skips measuring during a game scene and checks again every ten seconds.
            if (SceneManager.Instance.isGameScene()) // 게임 씬에서는 체크하지 않음.
            {
                yield return new WaitForSeconds(10.0f);
                continue;
            }

            Debug.Log("test Coroutine - ieCheckRelayServer() 1 " + System.DateTime.Now);
            
            for (int i = 0; i < loopCount; i++)
            {
                for (int j = 0; j < domainList.Count; j++)
                {
                    domainList[j].coroutine = pingDatas[j].iePingCheck(i);
                    AndroidManager.Instance.StartCoroutine(domainList[j].coroutine);
                }

                // Each round gets ten seconds. Pings not done by then are stopped and their slots
                // stay -1.
                yield return new WaitForSeconds(10.0f);
                long minPingTicks = long.MaxValue;
                for (int j = 0; j < domainList.Count; j++)
                {
                    AndroidManager.Instance.StopCoroutine(domainList[j].coroutine);
                    pingDatas[j].writeLog(i);

                    // ping 안간거면... 신경 빼고
                    // tcp 측정 실패면... 신경 빼고
                    if (pingDatas[j].tcpTime > 0 && pingDatas[j].pingTimes[i] > 0 && minPingTicks > pingDatas[j].pingTimes[i])
                    {
                        minPingTicks = pingDatas[j].pingTimes[i];
                    }
                }

                // If no server had both a positive TCP time and a positive ping this round,
                // long.MaxValue is passed.
                NetworkManager.instance._antennaMng.setAntennaType(minPingTicks);
            }

            for (int j = 0; j < domainList.Count; j++)
            {
					// 하나로 나누어준다...
                pingDatas[j].calcData();

                Debug.Log(DateTime.Now + "loc : " + domainList[j].ipName + "의 응답, index : " + j + ", ret tcp : " + pingDatas[j].tcpTime + " ping : " + pingDatas[j].avgAccessTimes + " lossCnt:" + pingDatas[j].lossCount);
            }

            checkFastestIp();

            for (int j = 0; j < domainList.Count; j++)
            {
                // Reset after choosing so the next cycle's counts and averages start from zero.
                pingDatas[j].clear();
            }

            Debug.Log("test Coroutine - ieCheckRelayServer() 2 " + DateTime.Now);
        }
    }

    public void checkRelayToOriginSV()
    {
        Debug.Log("PingInfo - test Coroutine - ieCheckRelayServer() 1 " + System.DateTime.Now);
        
        
        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
        .SetController("/PingInfo/v1")
        .AddURiParam(AndroidManager.Instance.GetDeviceID())
        .SkipHMACAuth()
        .SetTimeout(5)
        .SetCallback((MGASClient.RESULT result, string aText) =>
		{
			if (result == MGASClient.RESULT.SUCCESS)
			{
				SimpleJSON.JSONArray resultArray = SimpleJSON.JSON.Parse(aText)["List"].AsArray;
				
				for (int i = 0; i < resultArray.Count; i++)
				{
					// Entries with exactly four fields are matched to servers by host name, and
					// the fourth field is parsed as the TCP time.
					string[] data = resultArray[i].Value.Split(';');
					if (data.Length == 4)
					{
						// When several servers share the host name, the one with the highest index
						// gets the time.
						for (int j = domainList.Count-1; 0 <= j; j--)
						{
							if(domainList[j].dns.CompareTo(data[0]) == 0)
							{

                                pingDatas[j].tcpTime = long.Parse(data[3]);
                                break;
							}
						}
                    }
				}
			}
			return;
		}));
        
    }

    public void checkFastestIp()
    {
		// Keyed by average time. A server whose average equals one already added is skipped, so
		// the lower index wins ties.
		Dictionary<long, int> pingTimeDic = new Dictionary<long, int>();

        for (int i = 0; i < domainList.Count; i++)
        {
            Debug.Log(DateTime.Now + "loc : " + domainList[i].ipName + "의 응답, index : " + i + ", ret tcp : " + pingDatas[i].tcpTime + " ping : " + pingDatas[i].avgAccessTimes + " lossCnt:" + pingDatas[i].lossCount);
            // 80프로 이상 응답 했어야 함

            
            if (limitLossCnt < pingDatas[i].lossCount)
            {
                // With the defaults, a server with more than one lost round out of six is skipped.
                continue;
            }
            // 제한시간보다 길면 제외
            if (limitPingTime < pingDatas[i].avgAccessTimes)
            {
                continue;
            }

			// 파라미터 :: 응답시간, 서버인덱스
            if (pingTimeDic.ContainsKey(pingDatas[i].avgAccessTimes) == false)
            {
                pingTimeDic.Add(pingDatas[i].avgAccessTimes, i);
            }
            
        }

        if(pingTimeDic.Count == 0)
        {
            N_GData.instance.fastestServerIP = string.Empty;

            if (GlobalDefine._My_Developer == MY_DEVELOPER.MARKET || GlobalDefine._My_Developer == MY_DEVELOPER.REAL)
            {
                PlayerPrefs.SetString("FASTEST", string.Empty);
            }

            Debug.Log("[Check_Network]Fast Server IP의 응답 IP: 사용 가능한 중계서버가 없어 본섭 다이렉트 사용");
        }
        else
        {
            // Sorting the keys puts the lowest average first, and that server becomes the choice.
            List<long> pingTimeList = pingTimeDic.Keys.ToList<long>();
            pingTimeList.Sort();

            foreach (long time in pingTimeList)
            {
                int idx = pingTimeDic[time];
                Debug.Log("Result의 응답 idx:" + idx);
                
                Debug.Log(System.DateTime.Now + "loc : " + domainList[idx].ipName + "의 응답, index : " + idx + ", ret tcp : " + pingDatas[idx].tcpTime + " ping : " + pingDatas[idx].avgAccessTimes + " lossCnt:" + pingDatas[idx].lossCount);    
            }

            // A type 1 winner means connecting directly, so the fastest IP is cleared. Otherwise
            // its resolved IP is used and, in MARKET or REAL builds, its host name is saved under
            // FASTEST.
            if(domainList[pingTimeDic[pingTimeList[0]]].serverType == 1)
            {
                N_GData.instance.fastestServerIP = string.Empty;
                Debug.Log("[Check_Network]Fast Server IP의 응답 IP: 본 섭이 가장 빠르므로 본섭 다이렉트 사용");

                if (GlobalDefine._My_Developer == MY_DEVELOPER.MARKET || GlobalDefine._My_Developer == MY_DEVELOPER.REAL)
                {
                    PlayerPrefs.SetString("FASTEST", string.Empty);
                }
            }
            else
            {
                N_GData.instance.fastestServerIP = domainList[pingTimeDic[pingTimeList[0]]].ipName;
                Debug.Log("[Check_Network]Fast Server IP의 응답 IP:" + N_GData.instance.fastestServerIP
                    + "(" + domainList[pingTimeDic[pingTimeList[0]]].dns  + ") tcp : " 
                    + pingDatas[pingTimeDic[pingTimeList[0]]].tcpTime + " ping : " 
                    + pingDatas[pingTimeDic[pingTimeList[0]]].avgAccessTimes + " lossCnt:" + pingDatas[pingTimeDic[pingTimeList[0]]].lossCount);
                
                if (GlobalDefine._My_Developer == MY_DEVELOPER.MARKET || GlobalDefine._My_Developer == MY_DEVELOPER.REAL)
                {
                    PlayerPrefs.SetString("FASTEST", domainList[pingTimeDic[pingTimeList[0]]].dns);
                }
            }
        }

    }

    /// <summary>
    /// Stops the cycle and the most recently started ping coroutine of each server.
    /// </summary>
    public void closeAllWorkers()
    {
        if (checkRelayServer != null)
        {
            AndroidManager.Instance.StopCoroutine(checkRelayServer);
        }

        for (int i = 0; i < domainList.Count; i++)
        {
            if (domainList[i].coroutine != null)
            {
                AndroidManager.Instance.StopCoroutine(domainList[i].coroutine);
            }
        }
    }
}
