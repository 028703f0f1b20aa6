/*
 * Keeps one TCP connection to a game server on asynchronous sockets and moves scrambled packets
 * over it. Connect resolves the host and opens the socket, and OnConnect sends an
 * MPCS_SecretNumReq and starts the receive chain. OnSecretNumRes seeds both scramblers, sends
 * MPCS_SecretCLRPT and only then sets CONNECTED and tells socket_receiver. SendPacket scrambles
 * into _send_buf, which Send and OnSend drain one SendAsync at a time; OnReceive gathers bytes in
 * _recv_buf, unscrambles whole packets and queues them for PopPacket. Failures go through
 * Disconnect, which records the reason that Report sends on; Initialize must run before Connect.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Timers;
using System.IO;

namespace syviTia
{
	public class Networker {
		/// <summary>
		/// Size of each fixed packet buffer; it also caps the bytes given to one SendAsync and the
		/// receive window.
		/// </summary>
		protected const int 				Init_Buffer_Size	= 5524;

		/// <summary>
		/// Stays -1 until Initialize; only id 0 reconnects by itself when SendPacket finds no live
		/// socket.
		/// </summary>
		protected int					_id = -1;

		protected EM_NETWORK			_Network_State;
		protected bool					_isApplicationPause;

		protected string 				_server_ip;
		protected int 					_server_port;
		/// <summary>
		/// CONNECTING is set when Connect starts, and CONNECTED only after the secret-number
		/// exchange in OnSecretNumRes, not at TCP connect.
		/// </summary>
		protected bool 					_isConnecting;
		protected bool 					_isConnected;
		protected bool 					_isRequestDisconnect;
		/// <summary>
		/// Set by Disconnect only when the drop was not requested through REQUEST_DISCONNECT.
		/// </summary>
		protected bool 					_isDisConnected;
		
		protected bool 					_first_connect;
		
		protected int  					_ConnectingReq_Cnt;
		
		protected SocketReceiver		_socket_receiver;

		protected byte[] 				_recv_unit = new byte [Init_Buffer_Size ];
		/// <summary>
		/// Scrambled bytes waiting to go out, one byte per element; SendPacket, OnSend and
		/// Disconnect lock it because OnSend runs on a socket callback thread.
		/// </summary>
		protected ArrayList 			_send_buf = new ArrayList();

		protected Socket 				_socket;
		/// <summary>
		/// True while a SendAsync is pending, so Send does not start a second send of the same head
		/// bytes.
		/// </summary>
		protected bool 					_sending;
		/// <summary>
		/// Count of bytes left in _recv_buf after the last receive pass; Receive shrinks the next
		/// read window by it.
		/// </summary>
		protected int 					_iCurrentSize;
		protected bool					_isProces;
		
		protected byte[] 				_recv_decripted = new byte [Init_Buffer_Size ];
		protected byte[] 				_send_encripted = new byte [Init_Buffer_Size ];
		/// <summary>
		/// Filled on socket threads by OnReceive and drained by PopPacket, so both lock it.
		/// </summary>
		protected Queue<PacketObject> 	_just_received = new Queue<PacketObject>(64);

		protected SocketAsyncEventArgs 	_send_event;
		protected SocketAsyncEventArgs 	_recv_event;
		
		protected EventHandler<SocketAsyncEventArgs> _send_handler;
		protected EventHandler<SocketAsyncEventArgs> _recv_handler;

		/// <summary>
		/// Seconds between keepalives and seconds of silence allowed; the _real_ fields are
		/// countdowns run by UpdatePingCheck.
		/// </summary>
		[SerializeField] protected float 			_ping_send_time = 27.0f;
		[SerializeField] protected float 			_ping_recv_time = 120.0f;
		protected float 			_real_send_ping_time;
		protected float 			_real_recv_ping_time;
		
		private HSRecvBuffer		_hs_recv;
		private HSSendBuffer		_hs_send;

		/// <summary>
		/// Received bytes not yet used by a whole packet; recv_AddReadSize appends and
		/// recv_EndReadWaiting removes the used prefix.
		/// </summary>
		protected ArrayList 		_recv_buf  = new ArrayList();

		private Timer timer_connection;

		/// <summary>
		/// Words of the last packet queued, sent by Report on a receive failure.
		/// </summary>
		private ushort lastHWord = 0;
		private ushort lastLWord = 0;

		private string lasterror = string.Empty;
		/// <summary>
		/// Packet held when id 0 had no socket; one slot only, so a later packet replaces it.
		/// </summary>
		public HS_PK_HEADER retrySendPkt = null;

		private int disconnectedType = 0;

		public Networker() {
		}
		
		public int				ID				{	get { return _id;				} }

		public string 				SERVER_IP		{ 	get { return _server_ip; 		} 	set { _server_ip = value; 		} }
		public int 					SERVER_PORT		{ 	get { return _server_port; 		} 	set { _server_port = value; 	} }
		public bool 				CONNECTING		{ 	get { return _isConnecting; 	} 	set { _isConnecting = value; 	} }
		public bool 				CONNECTED		{ 	get { return _isConnected; 		} 	set { _isConnected = value; 	} }
		public bool 				REQUEST_DISCONNECT	{ 	get { return _isRequestDisconnect; } 	set { _isRequestDisconnect = value; } }
		public bool 				DISCONNECTED	{ 	get { return _isDisConnected; 	} 	set { _isDisConnected = value; 	} }

		/// <summary>
		/// Follows the socket itself, while isDisconnected follows the handshake flag.
		/// </summary>
		public bool 				isConnected		{ 	get { return ( _socket != null ) && _socket.Connected;					} }
		public bool 				isDisconnected	{ 	get { return !_isConnected;														} }

		public int 					CONNECTING_REQ_COUNT	{ 	get { return _ConnectingReq_Cnt; } 	set { _ConnectingReq_Cnt = value;	} }
		public bool 				APPLICATION_PAUSE	{ 	get { return _isApplicationPause; } 	set { _isApplicationPause = value; } }
		
		public EM_NETWORK 			NETWORK_STATE	{ 	get { return _Network_State; } 	set { _Network_State = value;	} }
		
		public SocketReceiver 		socket_receiver { 	get { return _socket_receiver; } set { _socket_receiver = value;		} }

		public const int			ER_NETWORK_NULL				= -1001;
		public const int			ER_ALREADY_CONNECT			= -1002;
		public const int			ER_CONNECT_EXCEPT			= -1003;

		/// <summary>
		/// Makes both scramblers on the first call and re-inits them later, so each new connection
		/// starts unseeded; leftover received bytes are dropped.
		/// </summary>
		private bool InitSocketBuffer( int nSocketIndex )
		{
			if( _hs_recv == null && _hs_send == null ) {
				_hs_recv = new HSRecvBuffer();							_hs_recv.InitBuf();
				_hs_send = new HSSendBuffer();							_hs_send.InitBuf();
			} else {
				_hs_recv.InitBuf();						_hs_send.InitBuf();
			}

			_recv_buf.Clear();

			return true;
		}

		/// <summary>
		/// Returns the scrambled length copied into pResultMemory, or 0 when ScramblePacket fails;
		/// SendPacket treats 0 as a send error.
		/// </summary>
		private uint send_ScramblePacket( int nSocketIndex, byte[] pMemory, uint dwSize, byte[] pResultMemory )
		{
			if( _hs_send.ScramblePacket( pMemory, dwSize ) ) {
				Buffer.BlockCopy((byte[])_hs_send.lpPacket.ToArray(typeof(byte)), 0, pResultMemory, 0, _hs_send.lpPacket.Count);
				return (uint)((0 < _hs_send.lpPacket.Count) ? _hs_send.lpPacket.Count : 0);
			}

			return 0;
		}

		/// <summary>
		/// Reloads _hs_recv with the whole unused buffer, not only the new bytes; e.g. 10 bytes
		/// left over plus 30 new gives it 40 bytes.
		/// </summary>
		private void recv_AddReadSize( int nSocketIndex, byte[] pMemory, uint dwSize )
		{
			var stream = new MemoryStream(pMemory, 0, (int)dwSize);
			stream.Position = 0;
			stream.SetLength( (long)dwSize );
			_recv_buf.AddRange( stream.ToArray() );

			_hs_recv.ClearRecvData();
			_hs_recv.AddRecvData( (byte[])_recv_buf.ToArray(typeof(byte)) );
		}

		/// <summary>
		/// When a whole packet is ready, nSize raw bytes are dropped from the front of _recv_buf
		/// and the unscrambled packet length is returned; otherwise 0.
		/// </summary>
		private int	recv_EndReadWaiting( int nSocketIndex, byte[] lpResultMemory )
		{
			int	nSize;

			if( ( nSize = _hs_recv.EndReadWaiting() ) > 0 )
			{
				Buffer.BlockCopy((byte[])_hs_recv.recvPacketData.ToArray(typeof(byte)), 0, lpResultMemory, 0, _hs_recv.recvPacketData.Count);
				_recv_buf.RemoveRange( 0, nSize );
				return _hs_recv.recvPacketData.Count;
			}
			return 0;
		}

		private void recv_SetState( int nSocketIndex, uint dwState1, uint dwState2, uint dwState3, uint dwState4 )
		{
			_hs_recv.SetState( dwState1, dwState2, dwState3, dwState4 );
		}
		private void send_SetState( int nSocketIndex, uint dwState1, uint dwState2, uint dwState3, uint dwState4 )
		{
			Debug.Log ("______________________send_SetState() ID:"+ nSocketIndex);
			_hs_send.SetState( dwState1, dwState2, dwState3, dwState4 );
		}
		
		/// <summary>
		/// Makes the reusable send and receive event args and hooks OnSend and OnReceive once, then
		/// resets state through Terminate.
		/// </summary>
		public void Initialize( int id )
		{
			_id = id;

			_send_handler = new EventHandler<SocketAsyncEventArgs>( OnSend	);
			_recv_handler = new EventHandler<SocketAsyncEventArgs>( OnReceive	);
			_send_event = new SocketAsyncEventArgs();
			_recv_event = new SocketAsyncEventArgs();

			_send_event.Completed += _send_handler;
			_recv_event.Completed += _recv_handler;
			
			Terminate();
		}

		/// <summary>
		/// Clears the socket reference, flags, queues and reason, and re-inits the scramblers.
		/// </summary>
		public void Terminate()
		{
			disconnectedType = 0;
			lasterror = string.Empty;

			_Network_State = EM_NETWORK.NONE;
			_isApplicationPause = false;
			_isConnecting = false;
			_isConnected = false;
			_isRequestDisconnect = false;

			_socket = null;
			_sending = false;
			_send_buf.Clear();
			_just_received.Clear();
			
			InitSocketBuffer( _id );
		}

		/// <summary>
		/// Records the reason for Report, empties the send queue, and shuts down the socket if it
		/// is connected.
		/// </summary>
		public void Disconnect( int disconnectedType, string lasterror = null )
		{
			this.disconnectedType = disconnectedType;
			this.lasterror = lasterror;

			lock( _send_buf )
			{
				_send_buf.Clear();
				_sending = false;
			}

			// The callbacks return when _socket is null, so clearing it stops later completions
			// from acting.
			if( _socket != null )
			{
				AndroidManager.Instance.NSLog("Socket Disconnected by ID:" + _id + ", Type:" + disconnectedType);
				try {
					if( _socket.Connected ) {
						_socket.Shutdown( SocketShutdown.Both );
						_socket = null;
					}
				}
				catch( Exception e ) {
					AndroidManager.Instance.NSLog("Network::Disconnect(int) shutdown exception : " + e.ToString());
				}
			}
			else
			{
				AndroidManager.Instance.NSLog("Socket Disconnected by ID:" + _id + ", Type:" + disconnectedType + " _socket is null ");
			}

			// Flags change only from a connecting or connected state, so several failing callbacks
			// raise DISCONNECTED once; a requested drop also throws away queued packets.
			if( CONNECTING || CONNECTED ) {
				if( REQUEST_DISCONNECT ) {
					_just_received.Clear();		DISCONNECTED = false;
				}
				else {
					DISCONNECTED = true;
				}
				CONNECTING = false;			CONNECTED = false;
			}
		}

		/// <summary>
		/// Pausing only records the pause and sets state NONE while leaving the socket alone;
		/// resuming reconnects only if a pause was recorded.
		/// </summary>
		public void SetApplicationPause( bool isPause )
		{
			Debug.Log ("Networker::SetApplicationPause 1 ");
			if( isPause ) {
				// After a requested disconnect no pause is recorded, so resuming will not
				// reconnect.
				if( REQUEST_DISCONNECT ) {
					return;
				}
				if( CONNECTING || CONNECTED ) {
					Debug.Log ("Networker::SetApplicationPause 2 ");
					APPLICATION_PAUSE = true;
					NETWORK_STATE = EM_NETWORK.NONE;
				}
			}
			else {
				if( APPLICATION_PAUSE ) {
					Debug.Log ("Networker::SetApplicationPause 3 ");
					APPLICATION_PAUSE = false;
					Connect();
				}
			}
		}

		public int Connect()
		{
			return Connect( _server_ip, _server_port );
		}

		public int Connect(string ip, int port)
		{
			// Strips trailing '\0' characters, so "host\0\0" is treated as "host".
			ip = ip.TrimEnd( new char[]{ (char)0 } );
		
			Debug.Log ("_______________________Connect( string ip, int port )" + ip + ", port : " + port + ", " + CONNECTING + ", " + CONNECTED);
			
			if( CONNECTING || CONNECTED ) {
				Debug.Log ("_______________________Networker::Connect(string, int) already connecting : " + CONNECTING + " connected : " + CONNECTED);
				return ER_ALREADY_CONNECT;
			}
			
			Debug.Log ("_______________________Connect _ 2");
			// Terminate clears CONNECTING, so the flag is set after it.
			Terminate();			CONNECTING = true;
			
			bool available_network = false;
			try {
				SocketAsyncEventArgs connect_event = new SocketAsyncEventArgs();
				connect_event.UserToken			= _socket;
				
				IPAddress ip_address				= null;
				// Tries an IP literal first, then the first address DNS returns; internet
				// reachability only goes into the failure message.
				try {
					ip_address							= IPAddress.Parse(ip);
				} catch (Exception) {
					Debug.Log("Networker::Connect(string, int) : cannot parse ip \"" + ip + "\"");
					
					try {
						ip_address					= Dns.GetHostAddresses(ip)[0];
					} catch (Exception) {
						available_network = AndroidManager.Instance.InternetReachability();
						Debug.Log("Networker::Connect(string, int) : cannot resolve host \"" + ip + "\"");
					}
				}
				
				// CONNECTING is already true here, so this Disconnect sets DISCONNECTED.
				if( ip_address == null ) {
					AndroidManager.Instance.NSLog("Networker::Connect("+ip+","+port+") cannot resolve host or parse ip : available network = " + available_network);
					Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_PARSE_HOST_FAIL, "cannot resolve host or parse ip (available network == " + available_network + ")");
					return -1;
				}
				
				connect_event.RemoteEndPoint	= new IPEndPoint(ip_address, port);
				connect_event.Completed			+= new System.EventHandler<SocketAsyncEventArgs>( OnConnect );
				
				// The address family follows the resolved address; NoDelay sends small packets
				// without Nagle batching.
				_socket							= new Socket( ip_address.AddressFamily, SocketType.Stream, ProtocolType.Tcp );
				_socket.NoDelay = true;
				if( !_socket.ConnectAsync( connect_event ) ) OnConnect( _socket, connect_event );
				// Read straight after ConnectAsync; an asynchronous connect usually still reports
				// Success here, and the real result arrives in OnConnect (called above when the
				// connect finished at once).
				SocketError error = connect_event.SocketError;

				if (error != SocketError.Success) {
					Debug.Log("Socket Connect Error:" + error);
                   
					Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_CONNECT_FAIL, error.ToString());

				} else {
					// Guards a connect that never completes: after 20000 ms, if the socket still
					// isn't connected, Disconnect runs with the timeout type.
					if (timer_connection != null) {
						timer_connection.Dispose();
					}
					timer_connection = new Timer();


					timer_connection.Interval = 20000;
					timer_connection.Elapsed += new ElapsedEventHandler(timer_connection_Elapsed);
					timer_connection.Start();
				}
			}
			catch( System.Exception e ) {
				Debug.LogError(e);
				Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_CONNECT_EXCEPTION, e.ToString());
			}
			
			// Also returns 0 when a failure inside the try was handled by Disconnect; the flags
			// and the recorded type show the failure.
			return 0;
		}

		private void timer_connection_Elapsed(object sender, EventArgs e)
		{
			if (_socket.Connected == false) {
				Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_CONNECT_TIMEOUT, "specified connection timeout");
			}

			timer_connection.Stop();
		}

		/// <summary>
		/// Runs on a socket thread, or inline from Connect when the connect ends at once.
		/// </summary>
		void OnConnect(object sender, SocketAsyncEventArgs e)
		{
			Debug.Log ("_______________________OnConnect");

			if( _socket == null ) {
				Debug.Log("_socket is null");
				return;
			}

			if( e.SocketError != SocketError.Success ) {
				Debug.Log("Networker::OnConnect Error(Error:" + e.SocketError + ")");
				Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_CONNECT_RESPONSE_FAIL, e.SocketError.ToString());
				return;
			}
			// The first packet, sent before any seed has reached the scramblers, asks for the
			// secret numbers; the receive chain starts right after.
			MPCS_SecretNumReq new_pkt = new MPCS_SecretNumReq();
			SendPacket(new_pkt);

			if( Receive() == false ) {
				Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_RECV_SEND_SIZE_ERR, null );
				return;
			}
		}

		/// <summary>
		/// fDeltaTime is in seconds. OnSecretNumRes zeroes the send countdown, so a ping goes out
		/// at once and then every 27 s; e.g. at 0.5 s steps, every 54 calls. With no live socket,
		/// the ping goes through SendPacket, so for id 0 it starts a reconnect.
		/// </summary>
		public void UpdatePingCheck( float fDeltaTime )
		{
			_real_send_ping_time -= fDeltaTime;
			if ( _real_send_ping_time <= 0 ) {
				_real_send_ping_time = _ping_send_time;
				
				HSD_AlivePing new_pkt = new HSD_AlivePing();
				SendPacket(new_pkt);
			}
			
			_real_recv_ping_time -= fDeltaTime;
			// OnReceive resets this countdown, but the timeout disconnects only when
			// NetworkManager's _svr_ip equals _live_ip.
			if ( NetworkManager.instance._svr_ip == NetworkManager.instance._live_ip && _real_recv_ping_time <= 0 ) {
				Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_PING_TIMEOUT, "ping alive timeout");
			}
		}
	
		/// <summary>
		/// Returns 0 when queued, -1 with no live socket on a non-zero id, -2 when Send fails and
		/// -3 when scrambling fails; with no live socket on id 0 the packet is kept in retrySendPkt
		/// and a reconnect starts.
		/// </summary>
		public int SendPacket( HS_PK_HEADER packet )
		{
			Debug.Log ("SendPacket H:" + packet.HWord + " L:" + packet.LWord);

			// Reconnects only when no connect is pending, so packets sent during a connect are
			// queued on the socket being opened.
			if (_socket == null || (!_socket.Connected && !CONNECTING)) {
				if (_id == 0) {
					retrySendPkt = packet;
					PopupManager.Instance.AddLoading();
					Connect();

					return 0;
				} else {
					return -1;
				}
			}
			
			// Writes the packet into a PacketObject, scrambles it into _send_encripted and queues
			// exactly the scrambled length; e.g. size 40 appends 40 bytes.
			PacketObject packet_object = new PacketObject();
			ArrayList bytes = packet_object.GetWriteBuffer();
			packet.WritePacket( bytes );
			
			byte[] raw_bytes = (byte[])packet_object.GetWriteBuffer().ToArray(typeof(byte));
			uint size = 0;
			if( ( size = send_ScramblePacket(_id, raw_bytes, (uint)packet_object.GetWriteBuffer().Count, _send_encripted ) ) > 0 )
			{
				var stream = new MemoryStream(_send_encripted, 0, _send_encripted.Length); 
				stream.Position = 0;
				stream.SetLength( size );
				// The lock spans the append and Send, so OnSend can't remove bytes or start a send
				// in between.
				lock( _send_buf ) {
					_send_buf.AddRange( stream.ToArray() );

					if( Send() == false ) {
						Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_SEND_SIZE_ERR, null );
						return -2;
					}
					lastHWord = packet.HWord;
					lastLWord = packet.LWord;

					return 0;
				}
			}
			else
			{
                Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_SEND_ERROR, null);
				return -3;
			}
		}

		/// <summary>
		/// Returns false only with no socket or when starting the send throws; an empty queue or a
		/// send already pending counts as success. At most 5524 bytes go per call, so 6000 queued
		/// are sent as 5524 then 476.
		/// </summary>
		bool Send()
		{
			if( _socket == null ) {
				return false;
			}
			
			if( _sending ) {
				return true;
			}
			
			if( _send_buf.Count > 0 )
			{
				_sending = true;
				
				try {
					int size = Math.Min(_send_buf.Count, Init_Buffer_Size);
					_send_event.SetBuffer( (byte[])_send_buf.ToArray(typeof(byte)), 0, size);
					if( !_socket.SendAsync(_send_event) ) OnSend( _socket, _send_event );
				}
				catch( Exception e ) {
					Debug.LogError(e);
					_sending = false;
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Removes exactly the bytes sent, so a partial send leaves the rest at the front, then
		/// clears _sending and starts the next send; zero bytes counts as failure.
		/// </summary>
		void OnSend(object sender, SocketAsyncEventArgs e)
		{
			if( _socket == null ) {
				return;
			}

			if( e.BytesTransferred <= 0 || e.SocketError != SocketError.Success ) {
                Debug.Log("OnSend Error(Error:"+ e.SocketError+ ", SentBytes:" + e.BytesTransferred + ")");
					
				Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_SEND_FAIL, null );
				return;
			}
			
			lock( _send_buf )
			{
				_sending = false;

				try {
					_send_buf.RemoveRange( 0, e.BytesTransferred );
				} catch( Exception ex ) {
                    Debug.Log("OnSend Error(Error:" + e.SocketError+ ", RecvBytes:" + e.BytesTransferred + ") " + ex.Message.ToString());
					Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_SEND_CALLBACK_EXCEPTION, null );
					return;
				}

				if( Send() == false ) {
					Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_SEND_BUFFER_OVER, null );
				}
			}
		}

		/// <summary>
		/// Reads into _recv_unit from offset 0, which works because OnReceive copies the bytes out
		/// first; e.g. 100 bytes still waiting leave a window of 5424.
		/// </summary>
		bool Receive()
		{
			if( _socket == null ) {
				return false;
			}
			
			try {
				_recv_event.SetBuffer(_recv_unit, 0, _recv_unit.Length - _iCurrentSize);
				if( !_socket.ReceiveAsync(_recv_event) ) OnReceive( _socket, _recv_event );
			}
			catch( Exception e ) {
				Debug.LogError(e);
				Debug.Log("Receive Exception!" );
				return false;
			}

			return true;
		}
		/// <summary>
		/// Zero bytes means the peer closed. Each completion appends the data, resets the silence
		/// countdown, takes out every whole packet, and starts the next receive.
		/// </summary>
		void OnReceive(object sender, SocketAsyncEventArgs e)
		{
			if( _socket == null ) {
				return;
			}
			
			if( e.BytesTransferred <= 0 || e.SocketError != SocketError.Success ) {
                Debug.Log("OnReceive Error(Error:" + e.SocketError+ ", RecvBytes:" + e.BytesTransferred + ")");
				
				Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_RECV_FAIL, e.SocketError.ToString());
				return;
			}
			
			recv_AddReadSize(_id, _recv_unit, (uint)e.BytesTransferred);

			_real_recv_ping_time = _ping_recv_time;
			
			int size = 0;
			while( ( size = recv_EndReadWaiting(_id, _recv_decripted) ) > 0 )
			{
				ushort HWord = System.BitConverter.ToUInt16(_recv_decripted,0);
				ushort LWord = System.BitConverter.ToUInt16(_recv_decripted,2);
				ushort bodysize = System.BitConverter.ToUInt16(_recv_decripted,4);

				PacketObject packet_object = new PacketObject();
				packet_object.SetBytes(_recv_decripted, HWord);
				
				// The PacketObject, not the created packet, is queued; a null result drops the
				// packet and the loop keeps going.
				HS_PK_HEADER packet = FPFactory.CreatePacket(packet_object);

				if (packet == null) {
						continue;
				}
					
					lock( _just_received ) {
						_just_received.Enqueue(packet_object);
					}
				}

			// Leftover bytes of a partial packet shrink the next receive window.
			if( _recv_buf.Count == 0 ) {
				_iCurrentSize = 0;
			} else {
				_iCurrentSize = _recv_buf.Count;
			}

			if( 0 > size ) {
                Debug.Log("recv_EndReadWaiting Error(Code:" + size + ")");
				Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_RECV_SIZE_ERR, null );
				return;
			}

			if( Receive() == false ) {
				Disconnect((int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_RECV_SEND_SIZE_ERR, null );
				return;
			}
		}

		/// <summary>
		/// Returns the oldest received packet, or null at once when none are waiting.
		/// </summary>
		public PacketObject PopPacket()
		{
			lock( _just_received )  {
				if( _just_received.Count > 0 ) {
					return _just_received.Dequeue();
				}
			}
			return null;
		}
		
		public void clearReceived()
		{
			_just_received.Clear();
		}
		
		/// <summary>
		/// Needs at least eight numbers: entries 0, 1, 2 and 7 seed the receiver and 3 to 6 the
		/// sender, so MPCS_SecretCLRPT is the first packet sent with the seeded sender. If its send
		/// fails, SendPacket has already disconnected and the connection never becomes CONNECTED.
		/// </summary>
		public void OnSecretNumRes( uint[] secret_num )
		{
			recv_SetState( ID, secret_num[0], secret_num[1], secret_num[2], secret_num[7] );
			send_SetState( ID, secret_num[3], secret_num[4], secret_num[5], secret_num[6] );

			MPCS_SecretCLRPT new_pkt = new MPCS_SecretCLRPT();
			if( SendPacket(new_pkt) != 0 ) {
				return;
			}

			CONNECTING = false;
			CONNECTED = true;

			_socket_receiver.OnConnected(_id);

			_real_send_ping_time = 0;
			_real_recv_ping_time = _ping_recv_time;
		}

		/// <summary>
		/// Sends one crash-report code for connect-stage failures, another for ping timeout, and a
		/// third for receive failure that also carries the last sent words; other types send
		/// nothing.
		/// </summary>
		public void Report(){
			AndroidManager.Instance.NSLog("Networker::Report " + disconnectedType + ", " + lasterror);
			if (disconnectedType == (int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_PARSE_HOST_FAIL 
				|| disconnectedType == (int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_CONNECT_TIMEOUT 
				|| disconnectedType == (int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_CONNECT_RESPONSE_FAIL
				|| disconnectedType == (int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_CONNECT_FAIL
				|| disconnectedType == (int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_CONNECT_EXCEPTION) {
				AndroidManager.Instance.crashReport.Report(string.Empty, 4, 41, "{\"server\":\"" + _server_ip + "\",\"port\":\"" + _server_port + "\",\"error\":\"" + lasterror + "\"}");

			} else if (disconnectedType == (int)EM_DISCONNECTED_TYPE.E_DISCONNECT_PING_TIMEOUT) {
				AndroidManager.Instance.crashReport.Report(string.Empty, 4, 43, "{\"server\":\"" + _server_ip + "\",\"port\":\"" + _server_port + "\",\"error\":\"" + lasterror + "\"}");

			} else if (disconnectedType == (int)EM_DISCONNECTED_TYPE.E_DISCONNECT_NETWORK_RECV_FAIL) {
				AndroidManager.Instance.crashReport.Report(string.Empty, 4, 42, "{\"server\":\"" + _server_ip + "\",\"port\":\"" + _server_port + "\",\"error\":\"" + lasterror + "\", \"lastsent\":\"" + lastHWord + ":" + lastLWord + "\"}");
			}
		}
	}
}
