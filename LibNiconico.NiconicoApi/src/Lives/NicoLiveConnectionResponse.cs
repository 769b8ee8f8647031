/*
 * Bundles the outcome of opening a live broadcast connection: a success flag plus the player
 * status response, comment client and heartbeat client gathered along the way. All four are set
 * only through the internal constructors and are read-only outside the assembly.
 */
using LibNiconico.NiconicoApi.HeartBeat;
using LibNiconico.NiconicoApi.Lives.Comments;
using LibNiconico.NiconicoApi.PlayerStatus;

namespace LibNiconico.NiconicoApi.Lives
{
    public class NicoLiveConnectionResponse
    {
        /// <summary>
        /// すべての通信が成功かどうか
        /// すべての通信が成功したら、[true]、以外は、[false]
        /// </summary>
        public bool Succeed
        {
            get;
            private set;
        }

        public NicoGetPlayerStatusResponse PlayerStatusResponse
        {
            get;
            private set;
        }

        public INicoLiveCommentClient CommentClient
        {
            get;
            private set;
        }

        public INiconicoHeartBeatClient HeartBeatClient
        {
            get;
            private set;
        }

        /// <summary>
        /// Builds a failed result: Succeed is false and the response and both clients are null, so
        /// callers must check Succeed before using them.
        /// </summary>
        internal NicoLiveConnectionResponse() : this(false, null, null, null)
        {
        }

        internal NicoLiveConnectionResponse(bool succeed, NicoGetPlayerStatusResponse playerStatusResponse, INicoLiveCommentClient commentClient, INiconicoHeartBeatClient hearBeatClient)
        {
            this.Succeed        = succeed;
            this.PlayerStatusResponse = playerStatusResponse;
            this.CommentClient  = commentClient;
            this.HeartBeatClient= hearBeatClient;
        }
    }
}
