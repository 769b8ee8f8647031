/*
 * Base class for video comment client events: it records the client that raised the event, which
 * is set at construction and can only be changed inside this library.
 */
using System;

using LibNiconico.NiconicoApi.Videos.Comments;

namespace LibNiconico.NiconicoApi.Videos.Comments
{
	public abstract class NicoVideoCommentClientEventArgsBase : EventArgs
	{
		public INicoVideoCommentClient Client { get; internal set; }

		protected internal NicoVideoCommentClientEventArgsBase(INicoVideoCommentClient client)
		{
			this.Client = client;
		}
	}
}
