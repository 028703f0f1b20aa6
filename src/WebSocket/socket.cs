/*
 * Wraps a WebSocketSharp connection in a callback interface where Connect, Recv and Send each take
 * a one-shot delegate. Incoming messages are appended to a byte ring buffer. Recv either copies
 * buffered bytes at once or parks the caller's buffer until the next message arrives. A failed
 * connection attempt reports through the same connect delegate as a successful one, so callers
 * tell them apart with isConnected and GetLastError.
 */
using System.Runtime.InteropServices;
using System;
using UnityEngine;
using WebSocket;

namespace WebSocket
{
	/// <summary>
	/// Fixed-size circular byte buffer: m_startIndex is the next byte to read and m_endIndex the
	/// next slot to write. Equal indices mean empty, so a write that would make them meet is
	/// refused, and at most size-1 bytes are held.
	/// </summary>
	public class CRingBuffer
	{
		private byte[] m_buffer;
		private int m_startIndex;
		private int m_endIndex;

		public CRingBuffer(uint size = 1024)
		{
			m_buffer = new byte[size];
		}

		/// <summary>
		/// With length 8192, start 8000 and end 100 the data wraps, and Count is 192 + 100 = 292.
		/// </summary>
		public int Count {
			get {
				if (m_endIndex > m_startIndex)
				{
					return m_endIndex - m_startIndex;
				}
				else if (m_endIndex < m_startIndex)
				{
					return (m_buffer.Length - m_startIndex) + m_endIndex;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Only whole chunks are stored; if the data does not fit, nothing is stored and the caller
		/// is not told. A chunk that reaches the end is split: with length 8192, end 8000 and size
		/// 300, 192 bytes go to the tail, 108 go to the front, and end becomes 108.
		/// </summary>
		public void PutData(byte[] data, int size)
		{
			if ((size <= 0) || ((Count + size) >= m_buffer.Length))
			{
				return;
			}
			if ((m_endIndex + size) >= m_buffer.Length)
			{
				int leftBufferSize = m_buffer.Length - m_endIndex;
				int rightBufferSize = size - leftBufferSize;
				Array.Copy(data, 0, m_buffer, m_endIndex, leftBufferSize);
				Array.Copy(data, leftBufferSize, m_buffer, 0, rightBufferSize);
				m_endIndex = rightBufferSize;
			}
			else
			{
				Array.Copy(data, 0, m_buffer, m_endIndex, size);
				m_endIndex += size;
			}
		}

		/// <summary>
		/// Same as the array overload, but copies from unmanaged memory; the second part starts
		/// leftBufferSize bytes past the pointer.
		/// </summary>
		public void PutData(IntPtr data, int size)
		{
			if ((size <= 0) || ((Count + size) >= m_buffer.Length))
			{
				return;
			}
			if ((m_endIndex + size) >= m_buffer.Length)
			{
				int leftBufferSize = m_buffer.Length - m_endIndex;
				int rightBufferSize = size - leftBufferSize;
				Marshal.Copy(data, m_buffer, m_endIndex, leftBufferSize);
				Marshal.Copy(new IntPtr(data.ToInt64() + leftBufferSize), m_buffer, 0, rightBufferSize);
				m_endIndex = rightBufferSize;
			}
			else
			{
				Marshal.Copy(data, m_buffer, m_endIndex, size);
				m_endIndex += size;
			}
		}

		

		/// <summary>
		/// Returns false without removing anything when size is not positive, exceeds Count, or the
		/// copy throws, for example when data is shorter than size. On success the bytes are
		/// consumed, and reads that reach the end wrap as in PutData.
		/// </summary>
		public bool GetData(byte[] data, int size)
		{
			if ((size <= 0) || (size > Count))
			{
				return false;
			}
			if ((m_startIndex + size) < m_buffer.Length)
			{
				try {
					Array.Copy(m_buffer, m_startIndex, data, 0, size);
				} catch (ArgumentNullException) {
					Debug.Log ("ArgumentNullException");
					return false;
				} catch (RankException) {
					Debug.Log ("RankException");
					return false;
				} catch (ArrayTypeMismatchException) {
					Debug.Log ("ArrayTypeMismatchException");
					return false;
				} catch (InvalidCastException) {
					Debug.Log ("InvalidCastException");
					return false;
				} catch (ArgumentOutOfRangeException) {
					Debug.Log ("ArgumentOutOfRangeNullException");
					return false;
				} catch (ArgumentException) {
					Debug.Log ("ArgumentException");
					return false;
				}

				m_startIndex += size;
			}
			else
			{
				int leftBufferSize = m_buffer.Length - m_startIndex;
				int rightBufferSize = size - leftBufferSize;
				try {
					Array.Copy(m_buffer, m_startIndex, data, 0, leftBufferSize);
					Array.Copy(m_buffer, 0, data, leftBufferSize, rightBufferSize);
				} catch (ArgumentNullException) {
					Debug.Log ("ArgumentNullException");
					return false;
				} catch (RankException) {
					Debug.Log ("RankException");
					return false;
				} catch (ArrayTypeMismatchException) {
					Debug.Log ("ArrayTypeMismatchException");
					return false;
				} catch (InvalidCastException) {
					Debug.Log ("InvalidCastException");
					return false;
				} catch (ArgumentOutOfRangeException) {
					Debug.Log ("ArgumentOutOfRangeNullException");
					return false;
				} catch (ArgumentException) {
					Debug.Log ("ArgumentException");
					return false;
				}

				m_startIndex = rightBufferSize;
			}
			return true;
		}
	}

	/// <summary>
	/// Holds at most one pending receive and one pending send delegate, each cleared once it fires.
	/// </summary>
	public class CWebSocket {
		public delegate void delegateOnRecv(int recved);
		public delegate void delegateOnSend(int strlen, string error);
		public delegate void delgateOnConnect();
		WebSocketSharp.WebSocket m_Socket;

		private string url;
		private int id;
		private string lasterror;
		delgateOnConnect OnConnect = null;
		
		delegateOnRecv OnRecv = null;
		byte[] recvbuf = null;
        int len = 0;

		/// <summary>
		/// Incoming messages wait here until Recv asks for them; data that would fill all 8192
		/// bytes is dropped.
		/// </summary>
		CRingBuffer recv_ring_buffer = new CRingBuffer(8192);
		
		delegateOnSend OnSend = null;

		/// <summary>
		/// Registry slots indexed by id, so ids must be 0 or 1.
		/// </summary>
		static CWebSocket[] instances = new CWebSocket[2];
        public CWebSocket( int id )
        {
        	instances[id] = this;
            this.id = id;
        }
        public string GetLastError()
        {
        	return lasterror;
        }

		public bool isConnected { get; private set; }
		/// <summary>
		/// Each call creates a new socket and attaches every handler before Connect opens it.
		/// </summary>
		public void Connect( string url, delgateOnConnect OnConnect )
        {
        	this.url = url;
			this.OnConnect = OnConnect;

			Debug.Log("CWebSocket::Connect(" + url + ", " + (this.OnConnect != null) + ")");

			m_Socket = new WebSocketSharp.WebSocket(url);

            m_Socket.OnOpen += (sender, e) => {
                onConnect(id);
            };

			m_Socket.OnMessage += (sender, e) => {
				onRecv(id, e.RawData);
			};

            m_Socket.OnError += (sender, e) => {
                Debug.Log("CWebSocket::OnError - " + e.Message);
                lasterror = e.Message;
            };

            // Uses the close reason text when there is one; otherwise it maps the RFC 6455 close
            // code to a short message, so 1006 gives "1006 Abnormal disconnection.". The connect
            // delegate runs here only if the open event has not already consumed it.
            m_Socket.OnClose += (sender, e) =>
            {
                if (!string.IsNullOrEmpty(e.Reason))
                {
                    lasterror = e.Reason;
                }
                else
                {
                    string error_str = string.Empty;

                    switch (e.Code)
                    {
                        case 1001 :
                            error_str = "Endpoint going away.";
                            break;
                        case 1002 :
                            error_str = "Protocol error.";
                            break;
                        case 1003 :
                            error_str = "Unsupported message.";
                            break;
                        case 1005 :
                            error_str = "No status.";
                            break;
                        case 1006 :
                            error_str = "Abnormal disconnection.";
                            break;
                        case 1009 :
                            error_str = "Data frame too large.";
                            break;
                        default :
                            error_str = "Error";
                            break;
                    }

                    lasterror = e.Code + " " + error_str;
                }
                
                Debug.Log("CWebSocket::OnClose - " + lasterror);

                if (OnConnect != null) {
                    OnConnect();
                }
            };

            m_Socket.Connect();
            }

        /// <summary>
        /// isConnected is set only when the socket reports Open. The delegate is then cleared so it
        /// fires at most once.
        /// </summary>
        void onConnect(int id)
        {
			if (m_Socket.ReadyState == WebSocketSharp.WebSocketState.Open)
                isConnected = true;

            if (OnConnect != null)
            {
                OnConnect();
            }

            OnConnect = null;
        }
        
        /// <summary>
        /// If bytes are waiting and no receive is pending, up to len of them are copied and OnRecv
        /// runs before Recv returns; for example, 300 buffered with len 256 delivers 256 and leaves
        /// 44. Otherwise the buffer, length and delegate wait for onRecv.
        /// </summary>
        public void Recv(byte[] recvbuf, int len, delegateOnRecv OnRecv)
        {
        	if (recv_ring_buffer.Count > 0 && this.OnRecv == null) {
        		int recvlen = Math.Min(recv_ring_buffer.Count, len);
        		recv_ring_buffer.GetData(recvbuf, recvlen);
        		OnRecv(recvlen);
        	} else {
        		this.recvbuf = recvbuf;
        		this.len = len;
    			this.OnRecv = OnRecv;
        	}
		}

		/// <summary>
		/// Runs from the socket's message event, and null payloads are ignored. A message larger
		/// than the ring buffer's free space is dropped before any pending receive is served.
		/// </summary>
		void onRecv(int id, byte[] recved) {
			if(recved == null ) return;
			
        	recv_ring_buffer.PutData( recved, recved.Length );

        	// The pending callback is cleared before it runs, so later messages wait in the ring
        	// buffer for the next Recv.
        	if( OnRecv != null && recvbuf != null ) {
    			int recvlen = Math.Min(recv_ring_buffer.Count, len);
        		recv_ring_buffer.GetData(recvbuf, recvlen);
        		delegateOnRecv d = OnRecv;
        		OnRecv = null;
        		recvbuf = null;
        		d(recvlen);
        	}
        }
        
        /* Send */
        public void Send(byte[] ptr, int length, delegateOnSend OnSend)
        {
        	// The first length bytes are copied to a new array for SendAsync. Only one send
        	// delegate is held, so a Send issued before the previous one completes replaces it.
        	// Completion reports length on success, or 0 with "fail".
        	this.OnSend = OnSend;

            byte[] data = new byte[length];
            Array.Copy(ptr, 0, data, 0, length);

			m_Socket.SendAsync(data, (success) => {
                if (success)
                {
                    onSend(id, length, null);
                }
                else
                {
					onSend(id, 0, "fail");
				}
			});
		}
		
		/// <summary>
		/// The delegate is cleared after it runs, so a later completion with no new Send reports
		/// nothing.
		/// </summary>
		void onSend(int id, int sentlen, string error)
		{
			if (OnSend != null) {
				OnSend(sentlen, error);
				OnSend = null;
			}
		}
		/// <summary>
		/// Closes the socket and clears isConnected; Connect must have created the socket first.
		/// </summary>
		public void Shutdown() {
			m_Socket.Close();
			isConnected = false;
		}
	}
}
