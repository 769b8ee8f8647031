/*
 * Request for information shown before a video plays. The video ID goes into the path and no query
 * is sent.
 */
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Videos.Flv
{
	/// <summary>
	/// <para>視聴前情報取得APIに対するクエリ情報を表します。</para>
	///</summary>
	public sealed class NicoVideoGetFlvQueryInfo : NicoUrlAble
	{
		/// <summary>
		/// 視聴前情報を取得する動画ID。
		/// </summary>
		public string VideoId { get; set; }

		/// <summary>
		/// 初期化値を指定して、インスタンスを初期化します。
		/// </summary>
		/// <param name="id">動画ID</param>
		public NicoVideoGetFlvQueryInfo(string id)
		{
			this.VideoId = id;
		}

		internal override string AsPath()
		{
			// The ID is appended without escaping; for example, "x1" gives "api/getflv/x1".
			return "api/getflv/" + this.VideoId;
		}

		internal override string AsQuery()
		{
			return "";
		}
	}
}
