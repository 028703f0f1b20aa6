/*
    반올림, 오프수 맞추기 등
*/
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class N_Utils {
	/// <summary>
	/// .NET ticks are 100 ns long, so one second is 10,000,000 ticks and one day is 86,400 of those
	/// seconds.
	/// </summary>
	public static long ONE_DAY_TICK = 864000000000L;
	public static long ONE_HOUR_TICK = 36000000000L;
    public static long ONE_MIN_TICK = 600000000L;
    public static long ONE_SEC_TICK = 10000000L;

	public static float Round(float p_value, int digits) {
        // Scales, rounds to an integer and scales back: Round(1.2345f, 2) gives 123.45, which
        // rounds to 123 and then becomes 1.23.
        float multiple = Mathf.Pow(10, digits);
        return Mathf.Round(p_value * multiple) / multiple;
	}
	
	public static string roundString(float p_value, int digits) {
		float t_value = Round(p_value, digits);
		int multiple = (int)Mathf.Pow(10, digits);
		
		// A rounded value with no fraction gets ".0" appended, so 2 prints as "2.0".
		if((t_value * multiple) % multiple == 0) {
			return t_value.ToString() + ".0";
		}
		return t_value.ToString();
	}
    
    public static bool isNumSameThing(int[] nums) {
        // Compares every pair of positions, so any repeated value returns true; empty or
        // single-item input returns false.
        for(int i=0; i<nums.Length; ++i) {
            for(int j=0; j<nums.Length; ++j) {
                if(i == j) continue;
                if(nums[i] == nums[j]) {
                    return true;
                }
            }
        }
        
        return false;
    }
    
    public static bool isNumSameThing(List<int> nums) {
        for(int i=0; i<nums.Count; ++i) {
            for(int j=0; j<nums.Count; ++j) {
                if(i == j) continue;
                if(nums[i] == nums[j]) {
                    return true;
                }
            }
        }
        
        return false;
    }  
	
	public static int[] getSortedNumsArr(int amount) {
		int[] retArr = new int[amount];
		for(int i=0; i<amount; ++i) {
			retArr[i] = i;
		}
		return retArr;
	}
	
	public static int[] getRandomNumsArr(int amount) {
		List<int> originalNums = new List<int>();
		int[] retArr = new int[amount];
		
		for(int i=0; i<amount; ++i) {
			originalNums.Add(i);
		}
		
		// Draws without replacement. Each pass picks one of the amount-i numbers left (integer
		// Random.Range excludes its maximum) and removes it, giving a shuffled 0..amount-1.
		for(int i=0; i<amount; ++i) {
			int t_randomPick = Random.Range(0, amount-i);
			retArr[i] = originalNums[t_randomPick];
			originalNums.RemoveAt(t_randomPick);
		}
		
		return retArr;
	}
	
	public static string makeMoneyString(long lMoney, int p_digit = 5, int moneyType = 0) {
		string strMoney = string.Empty;
		string[] moneyFormatStr = {"{0:N0}", "$ {0:N0}"};
		
		int[] MONEY_STRING_WORD_COUNT = {9, 6, 3, 0};		//자릿수
		long[] MONEY_STRING_WORD = {1000000000, 1000000, 1000, 1};
		string[] STR_MONEY_PLACE = {"B", "M", "K", ""};
		
		int tWordCount = 0;
		// Stops at the first power of ten above lMoney, so tWordCount is the digit count: 7 for
		// 1234567.
		for(tWordCount = 1; ; tWordCount++) {
			long tValue = (long)System.Math.Pow(10, tWordCount);
			
			if(tValue > lMoney) {
				break;
			}
		}
		
		// Keeps only the first p_digit digits: for 1234567 with p_digit 5, toltWordCount is 2,
		// tValue1 is 100 and lMoney becomes 1234500.
		int toltWordCount = tWordCount - p_digit;
		if(toltWordCount < 0) { toltWordCount = 0; }
		long tValue1 = (long)System.Math.Pow(10, toltWordCount);
		long tValue2 = lMoney / tValue1;
		lMoney = tValue2 * tValue1;
		
		// When no digit was dropped, the number is printed in full with group separators: 1234
		// with p_digit 5 gives "1,234".
		if(toltWordCount - 1 < 0) {
			return string.Format(moneyFormatStr[moneyType], lMoney);
		} else {
			int tLevelStr = 0;
			
			// Picks the largest unit that leaves at least p_digit-2 digits in front of it: for 7
			// digits and p_digit 5, B and M fail and K is chosen.
			for(tLevelStr = 0;tLevelStr < MONEY_STRING_WORD_COUNT.Length;tLevelStr++) {
				if(tWordCount - MONEY_STRING_WORD_COUNT[tLevelStr] >= p_digit -2) {
					break;
				}
			}
			
			long tLMoney = lMoney / MONEY_STRING_WORD[tLevelStr];
			
			long ttt = MONEY_STRING_WORD[tLevelStr]/10;
			long valuePointD = 0;
			// Adds one decimal when the digit just below the unit is non-zero: 1234500 gives 1234
			// K, and 500/100 gives a decimal of 5, so the result is "1,234.5K".
			if((lMoney / ttt) % 10 != 0) {
				valuePointD = lMoney % MONEY_STRING_WORD[tLevelStr];
				valuePointD /= tValue1;
			}
			
			if(valuePointD > 0) {
				strMoney = string.Format(moneyFormatStr[moneyType], tLMoney) + "." + valuePointD + STR_MONEY_PLACE[tLevelStr];
			} else {
				strMoney = string.Format(moneyFormatStr[moneyType], tLMoney) + STR_MONEY_PLACE[tLevelStr];
			}
		}
		
		return strMoney;
	}
	
	public static long getLongSubDigit(long lValue, long p_digit) {
		// Divides by ten until the value is at most 10^(p_digit+1): 123456 with p_digit 2 stops at
		// 123.
		int multiple = 10;
		
		for(int i=0; i<p_digit; ++i){
			multiple *= 10;
		}
		
		for(;lValue > multiple; lValue = lValue/10) {
		}
		
		return lValue;
	}
	
	public static string makeNumComma(int num) {
		StringBuilder t_strBuilder = new StringBuilder();
		List<int> t_numList = new List<int>();
		int t_digitCnt = 0;
		
		// Collects digits from the lowest up, with -1 marking a comma after every third, then
		// writes the leading digit and the list reversed, so 1234567 becomes "1,234,567". Negative
		// numbers skip the loop and print without commas.
		for(;num >= 10; num /= 10) {
			t_numList.Add(num%10);
			++t_digitCnt;
			
			if(t_digitCnt >= 3) {
				t_digitCnt = 0;
				t_numList.Add(-1);
			}
		}
		t_strBuilder.Append(num);
		
		
		for(int i=t_numList.Count-1; i>=0; --i) {
			if(t_numList[i] == -1) {
				t_strBuilder.Append(',');
			}
			else {
				t_strBuilder.Append(t_numList[i]);
			}
		}
		
		return t_strBuilder.ToString();
	}
	
	public static void setObjActiveInArrToIndex(GameObject[] objArr, int p_index){
		// Hides every entry, then shows the first p_index entries: p_index 3 shows indices 0 to 2.
		setObjActiveInArr(objArr, -1);	//모두 비활성하고,
		
		for(int i=0; i<objArr.Length && i < p_index; ++i) {	//넘어온 인덱스까지 활성.
			if(objArr[i] == null) 
				continue;
			
			objArr[i].SetActive(true);
		}
	}
	
	public static void setObjActiveInArr(GameObject[] objArr, int p_index){
		if(objArr == null)
			return;
		
		// An index past the array length shows every entry. Otherwise all entries are hidden and
		// only p_index is shown, while -1 leaves all hidden. Null entries are skipped.
		if(p_index > objArr.Length){
			for(int i=0; i<objArr.Length; ++i){
				if(objArr[i] == null)
					continue;
					
				objArr[i].SetActive(true);
			}
			
			return;
		}
		
		for(int i=0; i<objArr.Length; ++i){
			if(objArr[i] == null)
				continue;
				
			objArr[i].SetActive(false);
		}
		
		if(p_index != -1 && objArr[p_index] != null){
			objArr[p_index].SetActive(true);
		}
	}
	
	public static void setTranActiveInArr(Transform[] tranArr, int p_index){
		// Same rules as setObjActiveInArr, applied to each transform's game object.
		if(p_index > tranArr.Length){
			for(int i=0; i<tranArr.Length; ++i){
				tranArr[i].gameObject.SetActive(true);
			}
			
			return;
		}
		
		for(int i=0; i<tranArr.Length; ++i){
			tranArr[i].gameObject.SetActive(false);
		}
		
		if(p_index != -1){
			tranArr[p_index].gameObject.SetActive(true);
		}
	}

	public static int getRandomInPro(float[] pro){
		// Walks the running sum of weights until it reaches the draw: with {0.2, 0.5, 0.3} and a
		// draw of 0.6 the sums are 0.2 then 0.7, which gives index 1. If the weights add up to
		// less than the draw, 0 is returned.
		float t_randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
		int t_resultIndex = 0;
		float t_valueCnt = 0.0f;
		
		for(int i=0; i<pro.Length; ++i){
			t_valueCnt += pro[i];
			if(t_randomValue <= t_valueCnt){
				t_resultIndex = i;
				break;
			}
		}
		
		return t_resultIndex;
	}
	
	public static string getStringToUnicode(string str) {
		StringBuilder localSB = new StringBuilder();
		char[] tmpArr = str.ToCharArray();
		
		foreach (char c in tmpArr) {
			if (char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.OtherLetter) {
				int intValue = System.Convert.ToInt32(c);
				string strValue = string.Format("{0:X}", intValue);
				localSB.Append("\\u" + strValue);
			} else {
				localSB.Append(c);
			}
		}
		
		return localSB.ToString();
	}
	
	public static string getUnicodeToString(string strs) {
		string[] tmpUnicodeStrs = strs.Split(new string[]{"\\u"}, System.StringSplitOptions.None);
		
		StringBuilder localSB = new StringBuilder();
		localSB.Append(tmpUnicodeStrs[0]);
		for (int i=1 ;i<tmpUnicodeStrs.Length; ++i) {
			int hexLen = 0;
			while (hexLen < 4 && hexLen < tmpUnicodeStrs[i].Length && System.Uri.IsHexDigit(tmpUnicodeStrs[i][hexLen])) {
				++hexLen;
			}
			char tmpChar = (char)System.Convert.ToInt16(tmpUnicodeStrs[i].Substring(0, hexLen), 16);
			localSB.Append(tmpChar);
			localSB.Append(tmpUnicodeStrs[i].Substring(hexLen));
		}

		return localSB.ToString(); 
	}
	
	public static void memoriGC() {
		// Forces a managed collection, then starts Unity's asynchronous unload of assets that are
		// no longer referenced.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	
	public static int getStrToInt(string p_data) {
		// Null or empty gives 0; any other text that is not a valid integer makes Convert throw.
		if(string.IsNullOrEmpty(p_data)) {
			return 0;
		}
		
		return System.Convert.ToInt32(p_data);
	}

	public static long getStrToLong(string p_data) {
		if(string.IsNullOrEmpty(p_data)) {
			return 0;
		}
		
		return System.Convert.ToInt64(p_data);
	}
	
	public static string getWrapTxt(string p_str, int wrapCnt) {
		int curLength = 0;
		string strNew = string.Empty;
		string strLine = string.Empty;
		char[] splitTab = { ' ', '\t' };
		
		// Greedy wrap: words join the current line while it stays within wrapCnt, and otherwise
		// the line is flushed. "aa bb cc" at 5 gives "aa bb" and "cc"; a word longer than wrapCnt
		// gets a line of its own and is not split.
		string[] words = p_str.Split(splitTab);
		
		for(int i = 0; i < words.Length; i++) {
			string word = words[i].Trim();
			
			if( i == 0 ) {
				strLine = word;
				curLength = word.Length;
				continue;
			} else {
				int newLength = curLength + (curLength > 0 ? 1 : 0) + word.Length;
				if( newLength <= wrapCnt ) {
					if (curLength > 0) {
						strLine += ' ';
						curLength +=1;
					}
					strLine += word;
					curLength += word.Length;
				} else {
					if (strNew.Length > 0 ) {
						strNew +='\n';
					}
					strNew += strLine;
					strLine = word;
					curLength = word.Length;
				}
			}
		}
		
		if (curLength > 0) {
			if (strNew.Length > 0 ) {
				strNew +='\n';
			}
			strNew += strLine;      
		}
		
		return strNew;
	}
	
	public static void myLog(string logStr) {
	
	}

	public static string getIOSDicData(string p_data, string p_key) {
		string returnData = string.Empty;
		
		// Takes the text after the quoted key, cuts it at the closing quote and semicolon, and
		// strips the ` = "` lead-in. A missing key throws inside the try block, and an empty
		// string is returned.
		try {
			p_key = "\"" + p_key + "\"";
			var tmpStrs = p_data.Split(new string[]{p_key}, System.StringSplitOptions.None);
			tmpStrs = tmpStrs[1].Split(new string[]{"\";"}, System.StringSplitOptions.None);
			returnData = tmpStrs[0].Replace(" = \"", string.Empty);
		} catch (System.Exception) {			
		}
		
		return returnData;
	}
	
	/* 문자를 parseIndex 자씩 끊어서 \n을 넣어준다.
	 */
	public static string insertNewLine(string p_data, int parseIndex) {
		// Repeats until no line is longer than parseIndex: each pass puts a break after parseIndex
		// characters in every long line, then rebuilds the text with a newline after each line,
		// including the last.
		var tmpStrs = p_data.Split(new string[]{"\n"}, System.StringSplitOptions.None);
		
		if(tmpStrs != null) {
			
			bool isInsert = true;
			while(isInsert) {
				isInsert = false;
				
				for(int i=0; i<tmpStrs.Length; ++i) {
					if(tmpStrs[i].Length > parseIndex) {
						tmpStrs[i] = tmpStrs[i].Insert(parseIndex, "\n");
						isInsert = true;
					}
				}
				
				if(isInsert) {
					p_data = string.Empty;
					for(int i=0; i<tmpStrs.Length; ++i) {
						p_data = p_data + tmpStrs[i] + "\n";
					}
					tmpStrs = p_data.Split(new string[]{"\n"}, System.StringSplitOptions.None);
				}
			}
		}
		
		return p_data;
	}
	
	public static void saveTextureTOFile(Texture2D texture, string filePath) {		
		byte[] bytes = texture.EncodeToPNG();
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(System.IO.File.Open(filePath, System.IO.FileMode.Create));
		
		writer.Write(bytes);
		writer.Close();
	}
	
	public static string getSumString(string p_str, int p_length) {
		string returnStr = p_str;
		
		// The "..." is added after the cut, so the result can be p_length+3 characters long.
		if(p_str.Length > p_length) {
			returnStr = p_str.Substring(0, p_length);
			returnStr += "...";
		}
		
		return returnStr;
	}

	public static bool is4x3Resolution() {
		// The ratio is height over width and the test is a lower bound, so any screen at least as
		// tall as 4:3 (0.75) passes. A 4:3 screen also passes the 16:10, 16:9 and 3:2 checks.
		float t_rate = (float)Screen.height/(float)Screen.width;
		if(t_rate < 0.74f) {
			return false;
		}
		return true;
	}

	public static bool is16x10Resolution() {
		float t_rate = (float)Screen.height/(float)Screen.width;
		if(t_rate < 0.625f) {
			return false;
		}
		return true;
	}

	public static bool is16x9Resolution() {
		float t_rate = (float)Screen.height/(float)Screen.width;
		if(t_rate < 0.5625f) {
			return false;
		}
		return true;
	}

	public static bool is3x2Resolution() {
		float t_rate = (float)Screen.height/(float)Screen.width;
		if(t_rate < 0.6666f) {
			return false;
		}
		return true;
	}

	public static void removeAllChild(Transform p_tran) {
		List<GameObject> t_objList = new List<GameObject>();
		// Children are gathered first and destroyed afterwards; Destroy takes effect at the end of
		// the frame, so p_tran still lists them until then.
		foreach(Transform trans in p_tran) {
			t_objList.Add(trans.gameObject);
		}
		
		foreach(GameObject t_obj in t_objList) {
			GameObject.Destroy(t_obj);
		}
	}
	
	public static Vector3 randomAround(Vector3 center, float minDist, float maxDist) {
		// Turning up about the Z axis gives a random direction in the XY plane, scaled to a
		// distance between minDist and maxDist; z keeps center's value.
		Vector3 direction = Quaternion.AngleAxis(Random.Range(0, 360f), Vector3.forward) * Vector3.up;
		direction *= Random.Range(minDist, maxDist);
		return center + direction;
	}
	
	public static int makeArrIndex(int p_amount, int p_index) {
		if(p_amount <= 0) {
			return 0;
		}
		
		int t_index = p_index;
		int t_loopCount = 0;
		
		// Brings the index into 0..p_amount-1, so for an amount of 5, 7 becomes 2 and -1 becomes
		// 4. Each loop stops after 51 steps, so an index further away stays out of range.
		while(t_index >= p_amount) {
			++t_loopCount;
			t_index -= p_amount;
			
			if(t_loopCount > 50) {
				break;
			}
		}
		
		while(t_index < 0) {
			++t_loopCount;
			t_index += p_amount;
			
			if(t_loopCount > 50) {
				break;
			}
		}
		
		return t_index;
	}

	public static string longToKNum(long p_value) {
		return GameManager.Instance.ToStringMoney(p_value, GameManager.eMoneyPrintType.MONEY_TYPE_FLOAT);
	}

	// http://www.gamedev.net/topic/444074-how-to-do-a-intersect-of-two-lines-in-c/
	public static Vector3 LineIntersectionPoint(Vector3 ps1, Vector3 pe1, Vector3 ps2, Vector3 pe2){
	    // Get A,B,C of first line - points : ps1 to pe1
	    float A1 = pe1.y-ps1.y;
	    // Both inputs are treated as infinite lines Ax + By = C in the XY plane and solved with
	    // Cramer's rule, with z set to 0. For (0,0)-(2,2) and (0,2)-(2,0), delta is -8 and the
	    // result is (1,1).
	    float B1 = ps1.x-pe1.x;
	    float C1 = A1*ps1.x+B1*ps1.y;
	
	    // Get A,B,C of second line - points : ps2 to pe2
	    float A2 = pe2.y-ps2.y;
	    float B2 = ps2.x-pe2.x;
	    float C2 = A2*ps2.x+B2*ps2.y;
	
	    // Get delta and check if the lines are parallel
	    float delta = A1*B2 - A2*B1;
	    // Parallel or coincident lines return Vector3.zero, the same value as a real crossing at
	    // the origin.
	    if(delta == 0) {
			Debug.LogError("LineIntersectionPoint parallel !~~~~");
			return Vector3.zero;
		}
	
	    // now return the Vector3 intersection point
	    return new Vector3( (B2*C1 - B1*C2)/delta, (A1*C2 - A2*C1)/delta);
	}
	
	public static void playSpinAni(Spine.Unity.SkeletonAnimation aniObj, string p_aniName, bool p_isLoop = false) {
		// Sets the animation on track 0, replacing whatever is playing on that track.
		aniObj.state.SetAnimation(0, p_aniName, p_isLoop);
	}
	
	public static int make32IntFromTwo16(ushort p_1, ushort p_2) {
		System.Collections.ArrayList t_arrayList = new System.Collections.ArrayList();
		// BitConverter uses machine byte order; on a little-endian machine p_1 becomes the low
		// half and p_2 the high half, so 1 and 2 give 0x00020001.
		t_arrayList.AddRange(System.BitConverter.GetBytes(p_1));
		t_arrayList.AddRange(System.BitConverter.GetBytes(p_2));
		byte[] t_bytes = (byte[])t_arrayList.ToArray(typeof(byte));

		return System.BitConverter.ToInt32(t_bytes, 0);
	}
	
	public static string getWordsP1P2From32(int p_value) {
		// Negates the value before splitting it into two 16-bit halves printed in hex.
		byte[] t_bytes = System.BitConverter.GetBytes(p_value*-1);
		return "p_1 : " + string.Format("{0:X}", System.BitConverter.ToUInt16(t_bytes, 0)) + " p_2 : " + string.Format("{0:X}", System.BitConverter.ToUInt16(t_bytes, 2));
	}
	
	public static string getStr6BitFromIPPort(string p_ip, ushort p_port) {
		if(string.IsNullOrEmpty(p_ip)) {
			return string.Empty;
		}
		
		System.Net.IPAddress t_ip = null;
		try {
			// Tries DNS first and falls back to parsing the text as a literal address; if both
			// fail, the result is empty.
			t_ip = System.Net.Dns.GetHostAddresses(p_ip)[0];
		} catch(System.Exception) {
			Debug.Log("Networker::Connect(string, int) : cannot resolve host \"" + p_ip + "\"");
			try {
				t_ip = System.Net.IPAddress.Parse(p_ip);
			}catch(System.Exception) {
				Debug.Log ("Networker::Connect(string, int) : cannot parse ip \"" + p_ip + "\"");
			}
		}
		
		if(t_ip == null) {
			return string.Empty;
		}
		
		try {
			System.Collections.ArrayList t_arrayList = new System.Collections.ArrayList();
			Debug.Log("p_ip " + t_ip.ToString() + " p_port " + p_port);
			string[] t_splitStr = t_ip.ToString().Split(new string[]{"."}, System.StringSplitOptions.None);
			
			for(int i=0; i<4; ++i) {
				t_arrayList.Add(byte.Parse(t_splitStr[i]));
			}
			t_arrayList.AddRange(System.BitConverter.GetBytes(p_port));
			
			byte[] t_intByte = new byte[4];
			byte[] t_revByte = new byte[4];
			byte[] t_bytes = (byte[])t_arrayList.ToArray(typeof(byte));
			// For a.b.c.d, the second number holds a, b and c in bytes 1 to 3, and the first
			// number holds d and the two port bytes; byte 0 of each stays zero. A resolved address
			// that does not split into four dotted parts fails and returns empty.
			for(int i=1; i<4; ++i) {
				t_intByte[i] = t_bytes[i-1];
				t_revByte[i] = t_bytes[i+2];
			}
			
			
			return System.BitConverter.ToInt32(t_revByte, 0) + " - " + System.BitConverter.ToInt32(t_intByte, 0);
		}catch(System.Exception) {
			return string.Empty;
		}
	}
	
	public static string makeIPInfo(int p_1, int p_2) {
		try {
			byte[] t_arrPacked1 = System.BitConverter.GetBytes(p_1);
			byte[] t_arrPacked2 = System.BitConverter.GetBytes(p_2);
			byte[] t_arrIP = new byte[6];
			
			// Uses bytes 1 to 3 of each int: p_1 gives the first three address bytes, and p_2
			// gives the fourth address byte and the port. This matches getStr6BitFromIPPort's
			// second and first numbers.
			for(int i=1; i<4; ++i) {
				t_arrIP[i-1] = t_arrPacked1[i];
				t_arrIP[i+2] = t_arrPacked2[i];
			}
			
			string t_ipString = string.Empty;
			
			for(int i=0; i<4; ++i) {
				t_ipString = t_ipString + t_arrIP[i] + ".";
			}
			
			
			// The output looks like "a.b.c.d. : port", with a dot after the last address byte.
			t_ipString = t_ipString + " : " + System.BitConverter.ToUInt16(t_arrIP, 4);
			
			return t_ipString;
		}catch(System.Exception) {
			return string.Empty;
		}
	}
	
	public static string findParentName(Transform p_traget) {
		string t_parName = p_traget.name;
		
		// Prepends each ancestor's name, which gives a slash-separated path from the root down to
		// p_traget.
		for(Transform t_par = p_traget.parent; t_par != null; t_par = t_par.parent) {
			t_parName = t_par.name + "/" + t_parName ;
		}
		
		return t_parName;
	}
}
