/*
 * Declares network status values and receiver interfaces for socket connection events and for web
 * replies or errors.
 */
namespace syviTia
{
	public enum EM_NETWORK {
		NONE=0,
		CONNECTED,
		RECV_DISCONNECT,
		CONNECTING,
	}

	public interface SocketReceiver {
		void OnConnected(int id);
		void OnDisconnected(int id);
	}

	public interface WWWReceiver {
		void NetError(string err_msg);
		void ReceiveXml(object recv);
	}
}
