/*
 * Runs queued HTTP requests through a small set of Unity coroutines, with optional MD5-checked
 * disk caching of responses. Callers take an Element from a capped pool, fill it through chained
 * setters and pass it to Enq. Enq queues it and starts a worker coroutine on
 * AndroidManager.Instance while fewer than four are counted. Each worker drains the shared queue:
 * it shows an optional loading indicator, runs the SetParam hook, serves the response from disk or
 * the network, caches it when the hash matches, reports to the callbacks and returns the Element
 * to the pool. Caching only takes effect after SetCachingInfo supplies a key-to-hash table.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SimpleJSON;

public class SimpleWebClient : CBaseDisposable {
	/// <summary>
	/// The response node's swc_response_code mirrors these values: "-1" for general failures and
	/// "-2" for timeouts. HTTP errors use GENERAL_FAIL with code "-3".
	/// </summary>
	public enum RESULT {
		SUCCESS					=  0,
		GENERAL_FAIL			= -1,
		TIME_OUT				= -2,
	}

	/// <summary>
	/// A SetParam hook gets the Element just before sending and returns false when it cannot fill
	/// it yet; the worker decides how often it is retried.
	/// </summary>
	public delegate bool SetParam(Element el);
	public delegate void Callback(RESULT result, JSONNode response);

    /// <summary>
    /// Describes one request and is reused through a static pool shared by every client. Setters
    /// return the Element so calls can be chained, and Return wipes every field before the Element
    /// goes back to the pool.
    /// </summary>
    public class Element {
		public class LoadingIndicatorInfo {
			public Transform trs;
			public bool isTk2d;
			public Vector3 pos;

			public LoadingIndicatorInfo( Transform trs, bool isTk2d, Vector3 pos ) {
				this.trs = trs;
				this.isTk2d = isTk2d;
				this.pos = pos;
			}
		}

		public string m_url;
        public string m_URIParams;
        public Callback m_Callback;		
        /// <summary>
        /// Called only on success, after m_Callback.
        /// </summary>
        public Callback m_Callback2;
        public SetParam m_SetParam;

        public int m_RetryCount;
        /// <summary>
        /// Timeout is in whole seconds, and 0 turns it off; m_RetryCount is the number of extra
        /// attempts allowed after a timeout.
        /// </summary>
        public int m_Timeout;
        /// <summary>
        /// Number of SetParam attempts. Each worker pass spends one, and the value 2 is restored by
        /// the constructor and ResetSetParam.
        /// </summary>
        public int m_RetrySetParamCount;
		public string m_CachingKey;

        private JSONNode m_BodyParams;

		private static Queue<Element> _pool;
		private static int _created;
		private static int _max;

		public LoadingIndicatorInfo liInfo;
        
        public JSONNode bodyParams { get { return m_BodyParams; } }
		
		public Element() {
			m_RetrySetParamCount = 2;
        }
		/// <summary>
		/// Reuses a pooled Element when one is free; otherwise it builds a new one until 50 exist
		/// in total. After that it returns null, so callers must check the result. Elements that
		/// are never returned still count toward the 50.
		/// </summary>
		public static Element Create() {
			if( _pool == null ) {
				_pool = new Queue<Element>();
				_max = 50;
			}

			Element instance = null;

			if( _pool.Count == 0 ) {
				if( _created < _max ) {
					instance = new Element();
					_created++;
				} else {
					Debug.Log("Element pool is full ...");
					return null;
				}
			} else {
				instance = _pool.Dequeue();
			}

			return instance;
		}

		/// <summary>
		/// Clears the URL, URI params, both callbacks, caching key, retry count, timeout, body
		/// params, indicator info and SetParam hook, so nothing carries into the next request. The
		/// Element must not be used after this, since Create may hand it out again.
		/// </summary>
		public static void Return( Element aElement ) {
			aElement
			.SetURL(null)
			.ResetURiParam()
			.SetCallback(null)
			.CachingKey(null)
			.SetRetryCount(0)
			.SetTimeout(0)
			.ResetBodyParam()
			.ResetLoadingIndicatorInfo()
			.ResetSetParam();

			_pool.Enqueue( aElement );
		}

		/// <summary>
		/// Drops every pooled Element and resets the creation count, so the next Create rebuilds
		/// the pool and may again make up to 50.
		/// </summary>
		public static void Clear() {
			if ( _pool == null ) {
				_created = 0;
				return;
			}
			while ( _pool.Count > 0 ) {
				Element e = _pool.Dequeue();
			}
			_pool.Clear();
			_pool = null;
			_created = 0;
		}

        public Element SetURL( string aUrl ) {
            m_url = aUrl;
            return this;
        }

		public Element CachingKey( string cachingKey )
		{
			m_CachingKey = cachingKey;
			return this;
		}

		/// <summary>
		/// Appends a path segment. Starting from null, AddURiParam("user").AddURiParam(7) gives
		/// "/user/7", which GenerateWWW places right after m_url.
		/// </summary>
		public Element AddURiParam ( object aURiParam ) {
            m_URIParams += "/" + aURiParam;
            return this;
        }

        private Element ResetURiParam() {
            m_URIParams = null;
            return this;
        }

		/// <summary>
		/// The first call creates the JSON object. Each value is stored as its ToString() text, and
		/// a repeated key overwrites the earlier value. Any body parameter turns the request into a
		/// POST.
		/// </summary>
		public Element AddBodyParam( string aKey, object aValue ) {
			if ( m_BodyParams == null ) {
				JSONClass pool_class = new JSONClass();
				m_BodyParams = pool_class;
			}
			m_BodyParams[ aKey ] = aValue.ToString();
			return this;
		}

		private Element ResetBodyParam() {
			m_BodyParams = null;
            return this;
        }

        private Element ResetSetParam() {
            m_SetParam = null;
            m_RetrySetParamCount = 2;
            return this;
        }

        public Element SetParam( SetParam aSetParam ) {
            m_SetParam = aSetParam;
            return this;
        }

        /// <summary>
        /// The first non-null callback fills m_Callback, the second fills m_Callback2, and further
        /// ones are ignored. Passing null clears both once m_Callback is set, which is how Return
        /// empties them.
        /// </summary>
        public Element SetCallback( Callback aCallback ) {
			if ( m_Callback == null ) {
				m_Callback = aCallback;
			} else if ( m_Callback2 == null ) {
				m_Callback2 = aCallback;
            }
			if ( aCallback == null && m_Callback != null ) {
				m_Callback = m_Callback2 = null;
			}
            return this;
        }

        public Element SetRetryCount( int aRetryCount ) {
            m_RetryCount = aRetryCount;
            return this;
        }

        public Element SetTimeout( int aTimeout ) {
            m_Timeout = aTimeout;
            return this;
        }
 
		/// <summary>
		/// The worker creates the indicator at this transform and position when the request starts,
		/// and destroys it when the request ends or fails.
		/// </summary>
		public Element SetLoadingIndicator( Transform aTransform, bool aIsTk2d, Vector3 aPos ) {
			liInfo = new LoadingIndicatorInfo( aTransform, aIsTk2d, aPos );
			return this;
		}

		private Element ResetLoadingIndicatorInfo() {
			liInfo = null;
			return this;
		}
    }

	#region Private Members

    /// <summary>
    /// threadCnt counts running workers; each worker decrements it when it finds the queue empty.
    /// </summary>
    private int _maxThread = 4;
    private Queue<Element> m_queue = new Queue<Element>();
    private int threadCnt;	

	#endregion

    /// <summary>
    /// Empties the shared Element pool and discards queued Elements without calling their
    /// callbacks. It then nulls the queue, so later Enq calls no longer queue anything.
    /// </summary>
    protected override void FreeManagedObjects() {
		Element.Clear();
		if ( m_queue != null ) {
			ClearQueue();
            m_queue = null;
		}
    }

	#region Private Methods

	/// <summary>
	/// Builds a GET when the Element has no body parameters. Otherwise it builds a POST form whose
	/// "data" field carries the body JSON as UTF-8 bytes, beside a "Cache-Control" field. Every
	/// call, retries included, adds one to MGASClient.totalApiCallCnt.
	/// </summary>
	private WWW GenerateWWW( Element element ) {
        WWW aWWW = null;

        if ( element == null ) {
			throw new ArgumentNullException();
		}

		string url = element.m_url + element.m_URIParams;

        if ( element.bodyParams == null ) {
			MGASClient.totalApiCallCnt++;
            aWWW = new WWW(url);			
        }
        else {
            WWWForm aWWWForm = new WWWForm();
            aWWWForm.AddField( "Cache-Control", "no-cache" );

            byte[] data = Encoding.UTF8.GetBytes( element.bodyParams.ToString() );
            aWWWForm.AddBinaryData( "data", data );

			MGASClient.totalApiCallCnt++;
            aWWW = new WWW(url, aWWWForm);			
        }

        return aWWW;
	}

	/// <summary>
	/// Runs as a coroutine on the main thread, so workers interleave only at yield points. It loops
	/// until the queue is empty and handles one Element per pass.
	/// </summary>
	private IEnumerator SimpleWebThread() {
        Element element = null;
        DateTime requestTime = DateTime.Now;
        bool requestTimeOut = false;

		WWW www = null;

		LoadingIndicator li = null;

		while (true) {
            lock (m_queue) {
                element = null;
                if (m_queue.Count > 0) {
                    element = m_queue.Dequeue();
                }
                if (element == null) {
                    break;
                }
            }
            
            requestTimeOut = false;
            // The timeout clock starts here, so a synchronous disk read made before the request
            // counts toward it.
            requestTime = DateTime.Now;

			if ( element.liInfo != null ) {
				li = LoadingIndicator.Create( element.liInfo.trs, element.liInfo.isTk2d, element.liInfo.pos );
				if ( li == null ) {
					// If the loading indicator cannot be created the request fails and the element
					// is returned before the worker moves on.
					if ( element.m_Callback != null ) {
						element.m_Callback( RESULT.GENERAL_FAIL, JSON.Parse("{\"swc_response_code\":\"-1\",\"swc_response\":\"Loading Indicator Error\"}") );
					}
					Element.Return( element );
					continue;
				}
			}

			if ( element.m_SetParam != null ) {
				// Each failed SetParam puts the element at the back of the queue and this worker
				// moves on; when the tries run out the callback gets GENERAL_FAIL.
				if ( element.m_RetrySetParamCount > 0 ) {
					// With the default count of 2, SetParam runs at most twice; on the third pass
					// for the same Element the request fails.
					element.m_RetrySetParamCount--;
					if ( !element.m_SetParam.Invoke( element ) ) {
						// The indicator is destroyed here and created again when the Element comes
						// round once more.
						if ( li != null ) {
							UnityEngine.Object.Destroy( li.gameObject );
							li = null;
						}
						m_queue.Enqueue( element );
						yield return null;
						continue;
					}
				}
				else {
					if ( element.m_Callback != null ) {
						element.m_Callback( RESULT.GENERAL_FAIL, JSON.Parse("{\"swc_response_code\":\"-1\",\"swc_response\":\"Set Param Error\"}") );
					}
					if ( li != null ) {
						UnityEngine.Object.Destroy( li.gameObject );
						li = null;
					}
					Element.Return( element );
					continue;
				}
			}

			// Per-request results. They stay empty when the response comes from disk, so an empty
			// error later on means success.
			string text = string.Empty;
			byte[] bytes = null;
			string error = string.Empty;
			string _url = string.Empty;
			Dictionary<string, string> responseHeaders = null;
			bool isLoadFromDisk = false;
			string caching_crc = string.Empty;
			string cached_path = string.Empty;

			// Caching applies only when the Element has a key and the caching table has an entry
			// for it; that entry's value is the expected MD5 of the content.
			if ( !string.IsNullOrEmpty( element.m_CachingKey ) && m_CachingInfo != null && m_CachingInfo[ element.m_CachingKey ] != null ) {
				caching_crc = m_CachingInfo[ element.m_CachingKey ].Value;

				// Cache files live in the parent directory of Application.persistentDataPath,
				// worked out once by cutting at the last '/'; for example, "/a/b/files" gives
				// "/a/b".
				if ( string.IsNullOrEmpty( caching_path ) ) {
					caching_path = Application.persistentDataPath;
					caching_path = caching_path.Substring( 0, caching_path.LastIndexOf( '/' ) );
				}

				cached_path = Path.Combine( caching_path, element.m_CachingKey );

				// A URL containing ".bin" selects binary handling throughout this worker: bytes
				// instead of text, and a null JSON node on success.
				if ( element.m_url.Contains( ".bin" ) ) {
					try {
						using ( FileStream file = new FileStream( cached_path, FileMode.Open, FileAccess.Read ) ) {
							using ( BinaryReader br = new BinaryReader( file ) ) {
								// Any read failure, such as a missing file, leaves bytes null, and
								// the request then goes to the network.
								bytes = br.ReadBytes( (int)file.Length );
							}
						}
					} catch ( Exception ) {
					}

					if ( bytes != null && bytes.Length > 0 ) {
						string hash = Hashing.Md5Sum( bytes );
						// Hashes are compared without regard to case. A mismatch keeps the network
						// request unless isCanConnectCDN is false, in which case the file is used
						// anyway.
						if ( caching_crc.ToLower().CompareTo( hash.ToLower() ) != 0 ) {
							Debug.Log( "crc error!!!! " + hash + " " + caching_crc );
						} else {
							Debug.LogWarning( "loaded from disk - " + element.m_CachingKey );
							isLoadFromDisk = true;
						}

						if ( !isCanConnectCDN ) {
							isLoadFromDisk = true;
						}
					} else {
						Debug.Log( "save file not found - " + element.m_CachingKey );
					}
				} else {
					try {
						using ( FileStream file = new FileStream( cached_path, FileMode.Open, FileAccess.Read ) ) {
							using ( StreamReader sr = new StreamReader( file ) ) {
								text = sr.ReadToEnd();
							}
						}
					} catch ( Exception ) {
					}

					// Same check as the binary branch, applied to the whole file text.
					if ( !string.IsNullOrEmpty( text ) ) {
						string hash = Hashing.Md5Sum( text );
						if ( caching_crc.ToLower().CompareTo( hash.ToLower() ) != 0 ) {
							Debug.Log( "crc error!!!! " + hash + " " + caching_crc );
						} else {
							Debug.LogWarning( "loaded from disk - " + element.m_CachingKey );
							isLoadFromDisk = true;
						}

						if ( !isCanConnectCDN ) {
							isLoadFromDisk = true;
						}
					} else {
						Debug.Log( "save file not found - " + element.m_CachingKey );
					}
				}
			} else {
				Debug.Log( "No caching : " + element.m_CachingKey );
			}

			if ( !isLoadFromDisk ) {
				www = GenerateWWW( element );

				// Polled once a frame, and the (int) truncation means a 5-second timeout fires on
				// the first frame at or past 5.0 s. Each retry starts a fresh request and restarts
				// the clock, so m_RetryCount 2 with m_Timeout 5 allows three attempts, about 15 s,
				// before TIME_OUT.
				while ( !www.isDone ) {
					TimeSpan span = DateTime.Now - requestTime;
					if ( element.m_Timeout > 0 && (int)span.TotalSeconds >= element.m_Timeout ) {
						if ( element.m_RetryCount > 0 ) {
							www.Dispose();
							www = null;
							element.m_RetryCount--;
							requestTime = DateTime.Now;
							www = GenerateWWW( element );
						}
						else {
							Debug.Log("SimpleWebClient::SimpleWebThread ("+ element.m_RetryCount +") timeout : " + element.m_url + element.m_URIParams);
							requestTimeOut = true;
							break;
						}
					}

					yield return null;
				}

				// Each WWW property read is wrapped, so an exception is logged and the local keeps
				// its empty default.
				if (element.m_url.Contains(".bin"))
				{
					try
					{
						bytes = www.bytes;
					}
					catch (Exception e)
					{
						Debug.Log(e.Message.ToString());
					}
				}
				else
				{
					try
					{
						text = www.text;
					}
					catch (Exception e)
					{
						Debug.Log(e.Message.ToString());
					}
				}

				try {
					error = www.error;
				}
				catch (Exception e)
				{
					Debug.Log(e.Message.ToString());
				}

				_url = www.url;

				try
				{
					responseHeaders = www.responseHeaders;
				}
				catch (Exception e)
				{
					Debug.Log(e.Message.ToString());
				}

				// The WWW is disposed once its results have been copied into locals.
				www.Dispose();
				www = null;
			}

            if (element.m_url.Contains(".bin"))
            {
                // A download is written to the cache only when its MD5 matches the table. For
                // binary data the worker waits for the write to finish, and text becomes
                // {"res":0}.
                if (!string.IsNullOrEmpty(caching_crc) && !isLoadFromDisk && bytes != null)
                {
                    string hash = Hashing.Md5Sum(bytes);
                    if ( caching_crc.ToLower().CompareTo(hash.ToLower()) == 0 ) {
						yield return AndroidManager.Instance.StartCoroutine( writefile( cached_path, bytes ) );

						text = "{\"res\":0}";
                    } else {
                    	Debug.Log( "crc error!!!! DO NOT CACHING ... " + hash + " " + caching_crc );
                    }
                }
                else {
                    Debug.Log("cannot cache : " + element.m_CachingKey + " " + isLoadFromDisk + " " + (bytes != null) + " " + caching_crc);
                }
            }
            else if (!string.IsNullOrEmpty(caching_crc) && !isLoadFromDisk && !string.IsNullOrEmpty(text))
            {
                // Text writes are started on AndroidManager.Instance without waiting, so the
                // callback can run before the file exists.
                string hash = Hashing.Md5Sum(text);
                if ( caching_crc.ToLower().CompareTo(hash.ToLower()) == 0 ) {
                    AndroidManager.Instance.StartCoroutine(writefile(cached_path, text));
                } else {
                	Debug.Log( "crc error!!!! DO NOT CACHING ... " + hash + " " + caching_crc );
                }
            }

			// Exceptions from either callback are caught and logged, so the indicator cleanup and
			// pool return below still happen.
			if ( element.m_Callback != null ) {
				try {
					if ( requestTimeOut ) {
						element.m_Callback( RESULT.TIME_OUT, JSON.Parse("{\"swc_response_code\":\"-2\",\"swc_response\":\"Time Out - " + element.m_url + element.m_URIParams + "\"}") );

						AndroidManager.Instance.crashReport.Report( string.Empty, 2, 32, "{\"url\":\"" + _url + "\",\"error\":\"time out\"}" );
					}
					else if ( string.IsNullOrEmpty( error ) ) {
						// Binary successes pass null to both callbacks; the bytes themselves are
						// not handed over.
						if (element.m_url.Contains(".bin")) {
							element.m_Callback( RESULT.SUCCESS, null );

							if ( element.m_Callback2 != null ) {
								element.m_Callback2( RESULT.SUCCESS, null );
							}
						}
						else {
							element.m_Callback( RESULT.SUCCESS, JSON.Parse(text) );

							if ( element.m_Callback2 != null ) {
								element.m_Callback2( RESULT.SUCCESS, JSON.Parse(text) );
							}
						}
					}
					else {
						// The error text gains the response headers as " ( key , value )" pairs
						// and, for a POST, the body JSON. The same text goes to the crash report.
						string header = string.Empty;
						if ( responseHeaders != null ) {
							foreach( string key in responseHeaders.Keys ) {
								header = header + " ( " + key + " , " + responseHeaders[ key ] + " )";
							}
						}

						// error http response
						if ( element.bodyParams != null ) {
							Debug.Log( "http response error : " + _url + " " + element.bodyParams.ToString() + " response header : " + header + " error : " + error );
							error = error + " (post) response header " + header + " body params = " + element.bodyParams.ToString();
						}
						else {
							Debug.Log( "http response error : " + _url + "  response header : " + header + " error : " + error );
							error = error + " (get) response heaer " + header;
						}

						JSONClass failNode = new JSONClass();
						failNode[ "swc_response_code" ] = "-3";
						failNode[ "swc_response" ] = "http error - " + error;
						element.m_Callback( RESULT.GENERAL_FAIL, failNode );

						AndroidManager.Instance.crashReport.Report( string.Empty, 2, 32, "{\"url\":\"" + _url + "\",\"error\":\"" + ToLiteral( error ) + "\"}" );
					}
				}
				catch ( Exception e ) {
					Debug.Log(e.ToString());
				}
			}
			else {
				// Without a callback the outcome is only logged, and an empty text is logged as an
				// error even when error itself is empty.
				if ( requestTimeOut ) {
					Debug.Log( "SimpleWebClient::SimpleWebThread callback is null with time out : " + element.m_url + element.m_URIParams );
				}
				else if ( string.IsNullOrEmpty( text ) ) {
					Debug.Log( "SimpleWebClient::SimpleWebThread callback is null with error : " + element.m_url + element.m_URIParams + " " + error);
				}
				else {
					Debug.Log( "SimpleWebClient::SimpleWebThread callback is null with success : " + element.m_url + element.m_URIParams + " " + text);
				}
			}

            if (element.liInfo != null && li != null) {
				UnityEngine.Object.Destroy( li.gameObject );
				li = null;
			}

			// Every path that finishes an Element returns it to the pool. The one-frame yield then
			// lets other coroutines run before the next Element.
			Element.Return( element );
			element = null;

			if( requestTimeOut ) {
				Debug.Log("requestTimeOut");
			}

			yield return null;
        }

        // Only workers that find the queue empty reach here, which frees a slot for Enq.
        if (threadCnt > 0) {
            threadCnt--;
		}

        yield break;
    }

	/// <summary>
	/// Wraps the text in double quotes and escapes only inner double quotes, so a"b becomes "a\"b";
	/// every other character passes through unchanged.
	/// </summary>
	private string ToLiteral( string input ) {
		StringBuilder literal = new StringBuilder( input.Length + 2 );
		literal.Append( "\"" );
		foreach ( char c in input ) {
			if ( c == '"' ) {
				literal.Append( "\\\"" );
			} else {
				literal.Append( c );
			}
		}
		literal.Append( "\"" );
		return literal.ToString();
	}

	/// <summary>
	/// Waits one frame, then creates or overwrites the file. Write errors are logged and otherwise
	/// ignored.
	/// </summary>
	private IEnumerator writefile( string pathname, string text ) {
		yield return 0;

		Debug.Log( "caching : " + pathname );

		try {
			using ( FileStream file = new FileStream( pathname, FileMode.Create, FileAccess.Write ) ) {
				using ( StreamWriter sw = new StreamWriter( file ) ) {
					sw.Write( text );
				}
			}	

			Debug.Log( "caching done : " + pathname );

		} catch (Exception e ) {
			// error
			Debug.Log( "caching exception : " + pathname );
		}
	}

	/// <summary>
	/// Binary form of the text writer. The worker waits on this one, so the file is complete before
	/// the callbacks run.
	/// </summary>
	private IEnumerator writefile( string pathname, byte[] bytes ) {
		yield return 0;

		Debug.Log( "caching : " + pathname );

		try {
			using ( FileStream file = new FileStream( pathname, FileMode.Create, FileAccess.Write ) ) {
				using ( BinaryWriter bw = new BinaryWriter(file) ) {
					bw.Write( bytes );
				}
			}	

			Debug.Log( "caching done : " + pathname );

		} catch (Exception e) {
			// error
			Debug.Log( "caching exception : " + pathname );
		}

		yield break;
	}

	#endregion

	/// <summary>
	/// Starts a new worker only while fewer than four are counted; otherwise a running worker picks
	/// the Element up. With a null queue, after FreeManagedObjects, the Element is not queued.
	/// </summary>
	public void Enq( Element element ) {
        if (m_queue != null)
        {
            lock (m_queue)
            {
                m_queue.Enqueue(element);
            }
        }
		if (threadCnt < _maxThread ) {
			threadCnt++;
			AndroidManager.Instance.StartCoroutine( SimpleWebThread() );
		}
    }

    /// <summary>
    /// Discards queued Elements without returning them to the pool or calling their callbacks.
    /// </summary>
    public void ClearQueue()
    {
        while (m_queue.Count > 0)
        {
            Element element = m_queue.Dequeue();
        }
    }

	/// <summary>
	/// Replaces the key-to-hash table the workers consult and saves its JSON under the PlayerPrefs
	/// key "CachingInfo".
	/// </summary>
	public void SetCachingInfo( JSONNode info ) {
		m_CachingInfo = info;
		PlayerPrefs.SetString( "CachingInfo", info.ToString() );
	}

	/// <summary>
	/// Reads back the table saved by SetCachingInfo, or returns null when none was saved; it does
	/// not install the table.
	/// </summary>
	public JSONNode getSavedCachingInfo() {
		string info = PlayerPrefs.GetString( "CachingInfo", string.Empty );

		Debug.Log( "getSavedCachingInfo " + info );

		if ( !string.IsNullOrEmpty( info ) ) {
			return JSONNode.Parse( info );
		} 
			
		return null;
	}

	private JSONNode m_CachingInfo;
    private string caching_path = string.Empty;
	/// <summary>
	/// When false, a cached file whose hash does not match is still served instead of making a
	/// network request.
	/// </summary>
	public bool isCanConnectCDN = true;
}
