// Stand-in of the game's game server: the rounds of one game type on the game link.
//
// To add a game type: write a class in its own file in this folder that implements IGameHandler;
// GameLink finds every such class by reflection (no list to edit). GameTypes names the game types
// it serves (LobbyManager.bGameType, sent as MPCS_R_ConnectReq.wClientType). Each game link gets a
// new instance, so its fields can keep the table's state. It reads a request into the game's own
// request class with request.Read(r => new MPCS_... { field = r.U32(), ... }) in the order the
// class's WriteContent writes them, and answers with link.Send(hword, lword, b => b.U8(..).I64(..),
// note), writing each field as the client's ReadContent reads it. The user is link.Account (its
// Chips), the connect request is link.Connect (table, blind option), and the request's log line
// takes the notes; link.Log writes a line of its own. A table that moves on its own clock may call
// link.Send from its own timer (that send logs its own line) until link.Closed.
namespace GameServer.Games
{
    public interface IGameHandler
    {
        int[] GameTypes { get; }

        // The user's seat at the table (-1 before one is taken).
        sbyte UserSeat { get; }

        // Right after MPSC_CONNECT_RES: what the table sends unasked (its table info, the seat, the start).
        void OnEnter(Link link);

        // Each later request on the game link; false if it is not this handler's (logged, nothing sent).
        bool OnRequest(Link link, Packet request);
    }
}
