using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

using UnityEngine;

using syviTia;

// 웹소켓을 쓰기위해 수정.
namespace WebSocket
{
public class Networker
{
	// Consts.
	protected const 	int	Init_Buffer_Size = 5524;
	public const		int	ER_NETWORK_NULL			=-1001,		// socket instance is null.
							ER_ALREADY_CONNECT		=-1002,		// already connected
							ER_CONNECT_EXCEPT		=-1003;		// connecting exception
	
	/// <summary>
	/// Stays -1 until Initialize runs; SendPacket's reconnect-and-retry path applies only when it
	/// is 0.
	/// </summary>
	protected int					_id = -1;											// ID
	
	// enums
	protected syviTia.EM_NETWORK				_Network_State;			
	
	// 网 惑怕 俊矾
	protected bool							_isApplicationPause;
	protected string						_server_ip;								// 立加 IP
	protected int							_server_port;							// 立加 Port
	protected bool							_isConnecting;
	protected bool							_isConnected;
	protected bool							_isRequestDisconnect;
	protected bool							_isDisConnected;
	protected bool							_first_connect;							// 立加 害虐仿
	protected int							_ConnectingReq_Cnt;						// queue 夸没阁胶磐 困摹甫 盎脚窍霸 凳.
	protected syviTia.SocketReceiver			_socket_receiver;						// Packet 贸府 阁胶磐. 
	
	// Send/ Recv
	protected byte[]						_recv_unit		= new byte[Init_Buffer_Size];	
	protected byte[]						_recv_decripted	= new byte[Init_Buffer_Size];		// 汗拘 雀甸捞 畴 郴侩
	protected byte[]						_send_encripted	= new byte[Init_Buffer_Size];		// 荤侩夸没 郴侩
	protected bool							_sending;										// OnSend 吝栏肺 sendbuf俊 眠啊牢瘤 犬牢窍妨 涝杭
	protected int							_iCurrentSize;
	protected bool							_isProces;												// 炼眉贸府 吝捞搁 TRUE
	protected ArrayList						_send_buf		= new ArrayList();			// 傈价茄 郴侩.
	protected Queue<PacketObject>			_just_received	= new Queue<PacketObject>(64);	// 单捞磐啊 唱固 惑癌瞪锭 贸府.
	
	// core
	protected CWebSocket					_socket;
	
	// ping
	protected float							_real_send_ping_time;
	protected float							_real_recv_ping_time;
	/// <summary>
	/// Seconds between keep-alive pings sent by UpdatePingCheck.
	/// </summary>
	[SerializeField]
	protected float							_ping_send_time = 27f;		// send ping 晴
	/// <summary>
	/// Seconds without any parsed packet before UpdatePingCheck may drop the link.
	/// </summary>
	[SerializeField]
	protected float							_ping_recv_time = 120f;		// recv 肯堪 矫埃

	// pirvate using..
	protected ArrayList					_recv_buf			= new ArrayList();
	private HSRecvBuffer				_hs_recv							= null;
	private HSSendBuffer				_hs_send							= null;
	
	// for retry send packet resourece
	public HS_PK_HEADER				retrySendPkt			= null;
	
	
	// --------------------------
	// properties.
	public int ID
	{
		get { return _id; }
	}
	
	public string	SERVER_IP
	{
		get { return this._server_ip; }
		set { this._server_ip = value; }
	}
	
	public int	SERVER_PORT
	{
		get { return this._server_port; }
		set { this._server_port = value; }
	}
	
	public bool CONNECTING
	{
		get { return this._isConnecting; }
		set { this._isConnecting = value; }
	}
	
	public bool CONNECTED
	{
		get { return this._isConnected; }
		set { this._isConnected = value; }
	}
	
	public bool REQUEST_DISCONNECT
	{
		get { return this._isRequestDisconnect; }
		set { this._isRequestDisconnect = value; }
	}
	
	public bool DISCONNECTED
	{
		get { return this._isDisConnected; }
		set { this._isDisConnected = value; }
	}
	
	/// <summary>
	/// Reflects the socket itself, while CONNECTED and isDisconnected read only the flag that
	/// OnConnect and Disconnect set.
	/// </summary>
	public bool isConnected
	{
		get { return this._socket != null && this._socket.isConnected; }
	}
	
	public bool isDisconnected
	{
		get { return !this._isConnected; }
	}
	public int CONNECTING_REQ_COUNT
	{
		get { return this._ConnectingReq_Cnt; }
		set { this._ConnectingReq_Cnt = value; }
	}
	
	public bool APPLICATION_PAUSE
	{
		get { return this._isApplicationPause; }
		set { this._isApplicationPause = value; }
	}
	
	public syviTia.EM_NETWORK NETWORK_STATE
	{
		get { return this._Network_State; }
		set { this._Network_State = value; }
	}
	
	public syviTia.SocketReceiver socket_receiver
	{
		get { return this._socket_receiver; }
		set { this._socket_receiver = value; }
	}
	
	// --------------------------
	// pirvate method
	private bool InitSocketBuffer( int nSocketIndex )
	{
		if( this._hs_recv == null && this._hs_send == null )
		{
			_hs_recv	= new HSRecvBuffer();
			_hs_recv.InitBuf();
			
			_hs_send	= new HSSendBuffer();
			_hs_send.InitBuf();
	
		}
		else
		{
			_hs_recv.InitBuf();
			_hs_send.InitBuf();
		
		}
		
		_recv_buf.Clear();
		
		return true;
	}
	
	//---------------------------------------------------
	// 盎脚矫 辑滚函荐 汗拱.
	//---------------------------------------------------
	// 1.
	void recv_AddReadSize( int nSocketIndex, byte[] pMemory, uint dwSize )
	{
		_hs_recv.ClearRecvData();
		_hs_recv.AddRecvData( pMemory );
	}
	
	// 2.
	int recv_EndReadWaiting( int nSocketIndex, byte[] lpResultMemory)
	{
		// A positive result from EndReadWaiting is treated as a byte count. The assembled packet
		// is copied into lpResultMemory, which must hold recvPacketData.Count bytes; that many
		// bytes are dropped from _recv_buf, and the packet length is returned. Zero or less
		// returns 0.
		int	nError	= _hs_recv.EndReadWaiting();
		
		if( 0<nError )
		{
			Buffer.BlockCopy( _hs_recv.recvPacketData.ToArray( typeof(byte) ) as byte[], 
							  0,
							  lpResultMemory,
							  0,
							  _hs_recv.recvPacketData.Count );
			
			_recv_buf.RemoveRange( 0, nError );
			return _hs_recv.recvPacketData.Count;
		}
		
		return 0;
	}
	
	// 3.
	void recv_SetState( int nSocketIndex, uint dwState1, uint dwState2, uint dwState3, uint dwState4 )
	{
		_hs_recv.SetState( dwState1, dwState2, dwState3, dwState4 );
	}
	
	
	void send_SetState( int nSocketIndex, uint dwState1, uint dwState2, uint dwState3, uint dwState4 )
	{
		_hs_send.SetState( dwState1, dwState2, dwState3, dwState4 );
	}
	
	
	// --------------------------
	// pulbic method.	
	
	public void Initialize( int id )														// MonoBehaviour.Awake() 酒丛 锚反.
	{
		_id = id;																			// socket阑 备盼锄己 霸烙辑滚刚 付农搁辑.!! 老沥 config坷 锅龋甫 持绢淋..
		Terminate();
	}
	
	
	public void Terminate()
	{
		_Network_State		= EM_NETWORK.NONE;
		_isApplicationPause	= false;
		_isConnecting		= false;
		_isConnected		= false;
		_isRequestDisconnect= false;
		// Only the reference is dropped here; Disconnect is what shuts a live socket down. Connect
		// calls Terminate just before creating a new socket.
		_socket				= null;

		
		_sending			= false;
		_send_buf.Clear();
		_just_received.Clear();
		
		InitSocketBuffer( _id );															// 傈价锅俊 包访等 单捞磐 霸烙辑满.. 函荐夸 贸府 窜困..
		
	}


	public void Disconnect( int disconnectedType )											// 立加阑 谗变促. 俊矾内靛肺虐副 磊悸 促弗 贸府夸没捞 乐阑鳖父柯拳.. 
	{
		// Pending outgoing bytes are discarded under the same lock SendPacket and OnSend use, and
		// clearing _sending lets a later Send start at once.
		lock( this._send_buf )
		{
			this._send_buf.Clear();
			this._sending		= false;
		}
		
		if( this._socket != null )
		{
			Debug.Log( "Socket Disconnected by ID:" + this._id + ", Type:" + disconnectedType );
			// The socket is shut down and released only when it reports being connected; otherwise
			// the reference stays.
			if( this._socket.isConnected )
			{
				this._socket.Shutdown();														// soket 贸府 流傈贰具 窃.
				this._socket		= null;														// socket instance李绰芭.	
			}	
		}
		
		if( CONNECTING || CONNECTED )
		{
			// The flags change only if a connection was in progress or up. DISCONNECTED true marks
			// a loss that was not requested through REQUEST_DISCONNECT; a requested one instead
			// discards frames still waiting in the queue.
			if( REQUEST_DISCONNECT )
			{
				this._just_received.Clear();
				this.DISCONNECTED	= false;
			}
			else
			{
				this.DISCONNECTED	= true;
			}
			
			this.CONNECTING			= false;
			this.CONNECTED			= false;
		}
	}


	public void SetApplicationPause( bool isPause )											// 橇肺弊扼烦 老矫痢 寇何 TRUE.
	{
		// Pausing while connecting or connected only records the pause and resets NETWORK_STATE,
		// leaving the socket alone. Resuming after such a pause calls Connect.
		if( isPause )
		{		
			if( REQUEST_DISCONNECT )
			{
				return;
			}
			else if( CONNECTING || CONNECTED )
			{
				this.APPLICATION_PAUSE	= true;
				
				this.NETWORK_STATE		= EM_NETWORK.NONE;
			}		
		}
		else if( APPLICATION_PAUSE )
		{
			this.APPLICATION_PAUSE		= false;
			
			this.Connect();
		}
	}
	
	public int Connect()																	// 盎脚 立加	
	{
		return Connect( this._server_ip, this._server_port );
	}
	
	public int Connect( string ip , int port )
	{
		Debug.Log( "_______________________Connect( string ip, int port )" + ip + ", port : " + port + ", " + CONNECTING + ", " + CONNECTED );
		// Returns ER_ALREADY_CONNECT while a connect is in flight or up. Otherwise it returns 0
		// even when the attempt fails, so failures show only through the flags Disconnect and
		// OnConnect set.
		if( this.CONNECTING || this.CONNECTED )
			return ER_ALREADY_CONNECT;
		
		Debug.Log( "_______________________Connect _ 2" );
		this.Terminate();	
		
		this.CONNECTING	= true;																// 立加 矫档吝..
		try
		{	
			this._socket = new CWebSocket( this._id );
			
			_socket.Connect("wss://" + ip + ":" + port, this.OnConnect );
			// An error reported right after Connect aborts the attempt with DT_CONNECT_ERROR; a
			// later result arrives through OnConnect.
			string error = _socket.GetLastError();
			if( !String.IsNullOrEmpty( error ) )
			{
				Debug.Log( "WebSocket Connect Error:" + error);
				Disconnect( (int)EM_DISCONNECTED_TYPE.DT_CONNECT_ERROR );
			}
		}
		catch	( Exception exception )
		{
			Debug.LogError( exception );
			
			// 橇烙 立加秦力.
			Disconnect( (int)EM_DISCONNECTED_TYPE.DT_CONNECT_SOCKET_EXCEPTION );
		}
		
		return 0;
	}

	
	// --------------------------
	// socket events method.
	void OnConnect()																		// 立加 己傍
	{
		Debug.Log( "_______________________OnConnect");
		
		// A callback that arrives after the socket reference was dropped is ignored.
		if( this._socket == null )
		{
			Debug.Log( "_socket is null");
			return;
		}
		
		// Connect Check
		string error = _socket.GetLastError();
		if( !String.IsNullOrEmpty( error ) )
		{
			Debug.Log( "OnConnect Error(Error:" + error + ")" );
			Disconnect( (int)EM_DISCONNECTED_TYPE.DT_ON_CONNECT );							// socket internal callback function.
			return;
		}
		
		// Connected Status Update.
		this.CONNECTING			= false;
		this.CONNECTED			= true;
		
		// socket_receiver has to be set before connecting, since it is called without a null
		// check.
		this._socket_receiver.OnConnected( this._id );
	
		// A zero send timer makes the first UpdatePingCheck send a ping at once, while the receive
		// timer starts with the full allowance.
		this._real_send_ping_time = 0;
		this._real_recv_ping_time = this._ping_recv_time;
			
		// check
		if( !Receive() )
		{
			Disconnect( (int)EM_DISCONNECTED_TYPE.DT_RECV_ERROR );	// socket internal callback function.
			return;
		}
	}
	
	public void UpdatePingCheck( float fDeltaTime )											// ping 己傍惑怕甫 眉农
	{
		//send 贸府.
		this._real_send_ping_time	-= fDeltaTime;
		// Example with the defaults: after a ping, the next one goes out once 27 s of deltas have
		// been summed.
		if( _real_send_ping_time <= 0 )
		{
			this._real_send_ping_time	= this._ping_send_time;
			HSD_AlivePing	clPacket	= new HSD_AlivePing();
			// With no live socket, connection 0 makes this ping the retry packet and calls Connect
			// through SendPacket.
			this.SendPacket( clPacket );
		}

		//Recv 贸府
		_real_recv_ping_time	-= fDeltaTime;
		
		// The receive timeout drops the connection only when NetworkManager's server IP equals its
		// live IP; each parsed packet in OnReceive refills the timer.
		if( _real_recv_ping_time <= 0 && NetworkManager.instance._svr_ip == NetworkManager.instance._live_ip)
		{
			Disconnect( (int)EM_DISCONNECTED_TYPE.DT_RECV_PING );
		}
	}
	
	public int SendPacket( HS_PK_HEADER packet )
	{
		// With no live socket, only connection 0 keeps the packet and reconnects. Other IDs fail with
		// -1. retrySendPkt holds just one packet, so a later one replaces it.
		if( this._socket == null || ( !this._socket.isConnected && !this.CONNECTING ) )
		{
			if( ID == 0 )
			{
				retrySendPkt = packet;
				PopupManager.Instance.AddLoading();
				Connect();
				return 0;
			}
			return -1;
		}
		
		// The packet is written into a PacketObject's byte list, copied to an array and appended
		// to _send_buf. Returns 0 when queued, -1 with no socket on IDs other than 0, and -2 after
		// disconnecting when Send fails.
		PacketObject	writeBuf					= new PacketObject();
		ArrayList		m_sLocalStream				= writeBuf.GetWriteBuffer();
		packet.WritePacket( m_sLocalStream );
		
		byte[]			packetBuffer				= writeBuf.GetWriteBuffer().ToArray( typeof( byte ) ) as byte[];
		MemoryStream	ms							= new MemoryStream( packetBuffer, 0, packetBuffer.Length );
		ms.Position									= 0;
		ms.SetLength( packetBuffer.Length );
		
		// The lock keeps OnSend from removing bytes while this packet is appended and Send is
		// started.
		lock( this._send_buf )
		{
			this._send_buf.AddRange( ms.ToArray() );
			if( !Send() )
			{
				Disconnect( (int)EM_DISCONNECTED_TYPE.DT_SENDPACKET_ERROR );
				return -2;
			}
			
			return 0;
		}
	}
	
	
	// step 1. send
	bool Send()																				// 包访等单捞磐甫 茫酒具窃.
	{	
		if( this._socket == null ) 															// socket何磐 绝栏搁??
		{
			return false;
		}
		
		// Only one socket send is outstanding at a time; bytes added meanwhile go out when OnSend
		// calls Send again.
		if( this._sending )																	// queue俊唱 撤狼鞭.. 贸府吝...
		{
			return true;
		}

		if( 0 < this._send_buf.Count )														// _send_buf俊 郴侩捞 乐栏搁??
		{
			// block send.
			this._sending		= true;
			
			try
			{	
				// At most Init_Buffer_Size (5524) bytes go per call. With 6000 queued, 5524 are
				// sent now and the remaining 476 after OnSend.
				int	nSendSize	= Math.Min( _send_buf.Count, Init_Buffer_Size );
				
				_socket.Send(_send_buf.ToArray(typeof(byte)) as byte[],nSendSize, this.OnSend);
			}
			catch( Exception exception )
			{
				Debug.LogError( exception );
				this._sending		= false;
				return false;
			}	
		}
		
		return true;
	}
	
	
	// step 2. send answer
	void OnSend( int strlen, string error )
	{
		if( this._socket == null )
			return;
		// A positive byte count with no error removes exactly that many bytes from the front of
		// _send_buf before the next chunk is sent. Zero bytes or an error drops the connection.
		if( 0 < strlen && string.IsNullOrEmpty( error ) )
		{
			lock( this._send_buf )
			{
				_sending				= false;
				_send_buf.RemoveRange( 0, strlen );								// readed data 力芭

				if( !Send() )
				{
					Disconnect( (int)EM_DISCONNECTED_TYPE.DT_RESEND_ERROR );
				}
			}
		}
		else
		{			
			Debug.Log( "OnSend Error(Error:" + error + ", RecvBytes:" + strlen + ")" );
			Disconnect( (int)EM_DISCONNECTED_TYPE.DT_ON_SEND );
			return;
		}
	}
	
	
	// step 1. recv
	bool Receive()
	{
		if ( this._socket == null )
			return false;
		
		try
		{
			// Only one read is outstanding at a time; OnReceive calls Receive again after parsing,
			// which keeps the loop going.
			_socket.Recv(_recv_unit, _recv_unit.Length - _iCurrentSize, this.OnReceive);
		}
		catch	(Exception exception)
		{
			Debug.LogError(exception);
			Debug.Log("Receive Exception!");
			
			return false;
		}
		
		return true;
	}

	// step 2. recv answer
	void OnReceive( int recved )
	{
		if( this._socket == null )	
			return;
		
		string error = _socket.GetLastError();
		if( recved <= 0 || !string.IsNullOrEmpty( error ) )
		{
			Debug.Log( "OnReceive Error(Error:" + error + ", RecvBytes:" + recved + ")" );
			Disconnect( (int)EM_DISCONNECTED_TYPE.DT_ON_RECV_0_BYTE );
			return;
		}

		Debug.Log( "Recv Data Size : " + _id + " , " + recved );			
		
		int iCurrentPos		= 0;
	
		
		// Parsing restarts at offset 0 on every callback. Each frame starts with its total size as
		// a UInt16 in machine byte order, followed by two more UInt16 header words. Frames are
		// parsed only while at least 10 bytes remain.
		while ( 10 <= recved - iCurrentPos )
		{
			// do length
			UInt16	nPacketSz			= BitConverter.ToUInt16( this._recv_unit, iCurrentPos );
			// A zero size, or a frame running past the received bytes, leaves a negative position
			// that the check after the loop turns into a disconnect. Example: recved 30, a frame
			// ending at 12, and the next claiming 20 bytes gives 30 - 12 - 20 = -2.
			if( nPacketSz == 0 )
			{
				iCurrentPos				= -1;
				break;
			}
			if( recved - iCurrentPos < nPacketSz ) 										// packet length铰变促..
			{
				iCurrentPos				= recved - iCurrentPos - nPacketSz;
				break;
			}

			// get word
			UInt16	nWord				= BitConverter.ToUInt16( this._recv_unit, iCurrentPos + 2 );
			UInt16	nLWord				= BitConverter.ToUInt16( this._recv_unit, iCurrentPos + 2 + 2 );
			
			Debug.Log( "Real Recv Data Size : " + nPacketSz );			
			
			PacketObject pktObj			= new PacketObject();
			pktObj.SetBytes( this._recv_unit, iCurrentPos, (int)nPacketSz );
			
			// create packet
			HS_PK_HEADER packet		= FPFactory.CreatePacket( pktObj );
			
			// A frame FPFactory cannot build into a packet is skipped without refreshing the ping
			// timer.
			if( packet == null )
			{
				iCurrentPos			+= nPacketSz;
			}
			else
			{
				Debug.Log("______________OnReceive HWord:" + packet.HWord + ", LWord:" + packet.LWord );
				this._real_recv_ping_time	= this._ping_recv_time;
				
				lock(this._just_received)
				{
					// The raw frame object, not the built packet, is queued for PopPacket.
					this._just_received.Enqueue( pktObj );								// _just_received 俊 眠啊芭唱..
				}
				
				iCurrentPos			+= nPacketSz;
			}
		}

		if( 0 > iCurrentPos )
		{
			Debug.Log("recv_EndReadWaiting Error(Code:" + iCurrentPos + ")");
			Disconnect( (int)EM_DISCONNECTED_TYPE.DT_ON_RECV_END_CALL_ERROR );			// 橇烙 立加秦力
			return;
		}
								
		if( !Receive() )
		{
			Disconnect( (int)EM_DISCONNECTED_TYPE.DT_RECV_ERROR );						// 橇烙 立加秦力
			return;
		}
	}
	

	
	// --------------------------
	// pulbic method.
	
	public PacketObject PopPacket()															// 厚悼唱 fifo = queue..
	{
		// Returns frames first in, first out, or null when none are waiting, under the same lock
		// OnReceive uses to enqueue.
		lock( this._just_received)
		{
			if( this._just_received.Count > 0 )
			{
				return this._just_received.Dequeue();
			}
		}
		
		return null;
	}
	
	public void clearReceived()																// 厚悼唱 fifo = queue..
	{
		this._just_received.Clear();
	}
	
	public void Report()
	{
	}
}
}
