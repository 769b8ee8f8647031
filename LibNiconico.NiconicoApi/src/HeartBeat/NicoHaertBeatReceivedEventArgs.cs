/*
 * Carries one parsed heartbeat response to the handlers of the heartbeat client's Received event;
 * only the internal constructor sets Response.
 */
namespace LibNiconico.NiconicoApi.HeartBeat
{
    public class NicoHaertBeatReceivedEventArgs
    {
        /// 

        /// 変換済みハートビート受信データ
        /// 
        public NicoHeartBeatResponse Response { get; private set; }

        /// 

        /// コンストラクタ
        /// 
        /// 変換済みハートビート受信データ
        internal NicoHaertBeatReceivedEventArgs(NicoHeartBeatResponse response)
        {
            this.Response = response;
        }
    }
}
