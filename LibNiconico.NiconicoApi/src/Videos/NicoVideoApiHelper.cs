/*
 * Each public method wraps an id in a query object and hands it to an internal overload. That
 * overload opens a connector over an HTTP client built by the base class, awaits one GET and
 * parses the response content into a typed response. Thumb info and thumb use an XML connector
 * against the EXT url with the most-login client. Marquee uses the XML connector against the FLAPI
 * url with the not-login client. FLV uses a query-string connector against the FLAPI url with the
 * most-login client. Each call builds and disposes its own connector.
 */
using System;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Utils;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Videos.Constant;
using LibNiconico.NiconicoApi.Videos.ThumbInfo;
using LibNiconico.NiconicoApi.Videos.Thumb;
using LibNiconico.NiconicoApi.Videos.Marquee;
using LibNiconico.NiconicoApi.Videos.Flv;

namespace LibNiconico.NiconicoApi.Videos
{
	public sealed class NicoVideoApiHelper : NicoApiHelperBase
    {
        /// <summary>
        /// Only passes auth and createInfo to the base class. Being internal, it can only be
        /// constructed from inside this assembly.
        /// </summary>
        internal NicoVideoApiHelper(NiconicoAuth auth, NiconicoApiInfoGetCreateInfo createInfo) : base(auth, createInfo)
        {
            // NOP
        }
    	
		public async Task<NicoVideoThumbInfoResponse> GetThumbInfoAsync(string videoId)
		{
		    return await GetThumbInfoAsync(new NicoVideoGetThumbInfoQueryInfo(videoId)).ConfigureAwait(false);
		}
		
		internal async Task<NicoVideoThumbInfoResponse> GetThumbInfoAsync(NicoVideoGetThumbInfoQueryInfo query)
		{
			// The using block disposes the connector after parsing. ConfigureAwait(false) lets the
			// continuation run without resuming on the caller's captured context.
			using (var connector = new NiconicoInfoGetApiXmlImpl(NicoVideoConstant.EXT_NICOVIDEO_URL, CreateMostLoginApiHttpClient()))
			{
				var response = await connector.GetAsync(query).ConfigureAwait(false);
				return NicoVideoThumbInfoResponse.Parse(response.Content);
			}
		}

		public async Task<NicoVideoThumbResponse> GetThumbAsync(string videoId)
		{
		    return await GetThumbAsync(new NicoVideoGetThumbQueryInfo(videoId)).ConfigureAwait(false);
		}
		
		internal async Task<NicoVideoThumbResponse> GetThumbAsync(NicoVideoGetThumbQueryInfo queryInfo)
		{
			using (var connector = new NiconicoInfoGetApiXmlImpl(NicoVideoConstant.EXT_NICOVIDEO_URL, CreateMostLoginApiHttpClient()))
			{
				var response = await connector.GetAsync(queryInfo).ConfigureAwait(false);
				return NicoVideoThumbResponse.Parse(response.Content);
			}
		}
		
		public async Task<NicoVideoMarqueeDataResponse> GetMarqueeAsync(string id)
		{
		    return await GetMarqueeAsync(new NicoVideoGetMarqueeQueryInfo(id)).ConfigureAwait(false);
		}
		
		internal async Task<NicoVideoMarqueeDataResponse> GetMarqueeAsync(NicoVideoGetMarqueeQueryInfo queryInfo)
		{
			// Unlike the other calls, the marquee request uses the client without login.
			using (var connector = new NiconicoInfoGetApiXmlImpl(NicoVideoConstant.FLAPI_NICOVIDEO_URL, CreateNotLoginApiHttpClient()))
			{
				var response = await connector.GetAsync(queryInfo).ConfigureAwait(false);
				return NicoVideoMarqueeDataResponse.Parse(response.Content);
			}
		}
		
		public async Task<NicoVideoGetFlvResponse> GetFlvAsync(string id)
		{
		    return await GetFlvAsync(new NicoVideoGetFlvQueryInfo(id)).ConfigureAwait(false);
		}
		
		internal async Task<NicoVideoGetFlvResponse> GetFlvAsync(NicoVideoGetFlvQueryInfo queryInfo)
		{
			// The FLV request goes through the query-string connector rather than the XML
			// connector used by the other calls.
			using (var connector = new NiconicoInfoGetApiQueryStringsImpl(NicoVideoConstant.FLAPI_NICOVIDEO_URL, CreateMostLoginApiHttpClient()))
			{
				var response = await connector.GetAsync(queryInfo).ConfigureAwait(false);
				return NicoVideoGetFlvResponse.Parse(response.Content);
			}
		}
	}
}
