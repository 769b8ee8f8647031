/*
 * Describes a heartbeat request for one id, giving the NicoUrlAble base a fixed path and a "v="
 * query built from that id.
 */
using System;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.HeartBeat
{
    /// <summary>
    /// /api/heartbeat?v=
    /// </summary>
    public sealed class NicoGetHeartBeatQueryInfo : NicoUrlAble
    {
        /// <summary>
        /// lv
        /// </summary>
        public string Id
        {
            get;
            set;
        }

        /// <param name="id">lv</param>
        public NicoGetHeartBeatQueryInfo(string id)
        {
            Id = id;
        }

        internal override string AsPath()
        {
            return "/api/heartbeat";
        }

        internal override string AsQuery()
        {
            // Id is inserted as is, read at call time, so a null Id gives "v=" with no value.
            return String.Format("v={0}", Id);
        }
    }
}
