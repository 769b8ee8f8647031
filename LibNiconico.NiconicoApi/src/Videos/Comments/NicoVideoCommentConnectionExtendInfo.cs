/*
 * Video-specific connection extension settings. The class adds nothing to its base, so all
 * behaviour and defaults come from that base.
 */
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Videos.Comments
{
	/// <summary>
	/// <para>ニコニコ動画のコメントサーバに対して接続する際の拡張情報を表します。</para>
	/// </summary>
	public sealed class NicoVideoCommentConnectionExtendInfo : NicoCommentConnectionExtendInfoBase
	{
		public NicoVideoCommentConnectionExtendInfo()
		{

		}
	}
}
