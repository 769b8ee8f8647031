/*
 * Holds the host names used by the video API. For each host it builds one http base Uri on first
 * use and caches it in a static field, so later reads return the same instance.
 */
using System;

namespace LibNiconico.NiconicoApi.Videos.Constant
{
	static class NicoVideoConstant
	{
		/// <summary>
		/// ニコニコ動画のベースドメイン名
		/// </summary>
		internal const string HOSTNAME = "www.nicovideo.jp";
		/// <summary>
		/// ニコニコ動画のベースドメイン名
		/// </summary>
		internal const string EXT_HOSTNAME = "ext.nicovideo.jp";
		/// <summary>
		/// ニコニコ動画のベースドメイン名
		/// </summary>
		internal const string FLAPI_HOSTNAME = "flapi.nicovideo.jp";
		/// <summary>
		/// ニコニコ動画のベースドメイン名
		/// </summary>
		internal const string MSG_HOSTNAME = "msg.nicovideo.jp";

		/// <summary>
		/// Null until NICOVIDEO_URL is first read; the getter then fills it.
		/// </summary>
		private static Uri _nicovideo_url;
		/// <summary>
		/// ニコニコ動画のURL
		/// </summary>
		internal static Uri NICOVIDEO_URL
		{
			get
			{
				// No lock guards this check, so two threads reading at the same moment may each
				// build a Uri. Both results are equal, and whichever write lands last is the one
				// kept.
				if (_nicovideo_url == null)
				{
					// A UriBuilder given only a scheme and a host yields that host's root path
					// with the default http port.
					_nicovideo_url = new UriBuilder("http", NicoVideoConstant.HOSTNAME).Uri;
				}
				return _nicovideo_url;
			}
		}

		private static Uri _ext_nicovideo_url;
		/// <summary>
		/// Extニコニコ動画のURL
		/// </summary>
		internal static Uri EXT_NICOVIDEO_URL
		{
			get
			{
				if (_ext_nicovideo_url == null)
				{
					_ext_nicovideo_url = new UriBuilder("http", NicoVideoConstant.EXT_HOSTNAME).Uri;
				}
				return _ext_nicovideo_url;
			}
		}

		private static Uri _flapi_url;
		/// <summary>
		/// flapiニコニコ動画のURL
		/// </summary>
		internal static Uri FLAPI_NICOVIDEO_URL
		{
			get
			{
				if (_flapi_url == null)
				{
					_flapi_url = new UriBuilder("http", NicoVideoConstant.FLAPI_HOSTNAME).Uri;
				}
				return _flapi_url;
			}
		}

		private static Uri _msg_url;
		/// <summary>
		/// msgニコニコ動画のURL
		/// </summary>
		internal static Uri MSG_NICOVIDEO_URL
		{
			get
			{
				if (_msg_url == null)
				{
					_msg_url = new UriBuilder("http", NicoVideoConstant.MSG_HOSTNAME).Uri;
				}
				return _msg_url;
			}
		}
	}
}
