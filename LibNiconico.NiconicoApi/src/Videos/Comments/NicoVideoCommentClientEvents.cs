/*
 * Defines the sealed event-argument types for a video comment connection: close, asynchronous read
 * failure, posted-comment result, received comments, thread information and view counts. Each one
 * derives from the shared base, which stores the client that raised the event, and adds the data
 * for that event. All constructors and setters are internal, so only code inside this library
 * creates and fills these objects. Subscribers outside the library can only read them.
 */
using System;
using System.Collections.Generic;

namespace LibNiconico.NiconicoApi.Videos.Comments
{
	#region NicoVideoCommentClientCloseEventArgs Class
	/// <summary>
	/// <para>ニコニコ動画 動画コメントサーバとの通信切断通知時のイベント情報を表します。</para>
	/// </summary>
	/// <seealso cref="LibNiconico.NiconicoApi.Videos.Comments.NicoVideoCommentClientEventArgsBase"/>
	public sealed class NicoVideoCommentClientCloseEventArgs : NicoVideoCommentClientEventArgsBase
	{
		/// <summary>
		/// 切断理由を取得します。通信切断理由はEXCEPTION はエラーによる切断、END は視聴終了による切断、CONTINUE はスレッドの引継ぎを示します。 
		/// </summary>
		public string Reason { get; internal set; }

		/// <summary>
		/// <para>切断理由がエラーによって切断されたものである場合、発生した例外が設定されます。切断理由がエラー以外である場合はnullが設定されます。</para>
		/// </summary>
		public Exception Exception { get; internal set; }

		/// <summary>
		/// Stores the reason string and the exception as passed. Nothing checks that a non-null
		/// exception comes with an error reason, so the code that raises the event must keep the
		/// two consistent.
		/// </summary>
		internal NicoVideoCommentClientCloseEventArgs(INicoVideoCommentClient client, Exception e, string reason)
			: base(client)
		{
			this.Reason = reason;
			this.Exception = e;
		}
	}
	#endregion

	#region NicoVideoCommentClientReadExceptionEventArgs Class
	/// <summary>
	/// <para>ニコニコ動画 動画コメントサーバへ対する読み込みの際に、非同期内で発生した例外情報を表します。</para>
	/// </summary>
	/// <seealso cref="LibNiconico.NiconicoApi.Videos.Comments.NicoVideoCommentClientEventArgsBase"/>
	public sealed class NicoVideoCommentClientReadExceptionEventArgs : NicoVideoCommentClientEventArgsBase
	{

		/// <summary>
		/// 発生した例外情報を取得します。
		/// </summary>
		public System.Exception Exception { get; internal set; }

		/// <summary>
		/// Wraps the exception unchanged. Because the base stores the client, a handler shared by
		/// several clients can tell which connection failed.
		/// </summary>
		internal NicoVideoCommentClientReadExceptionEventArgs(INicoVideoCommentClient client, Exception exception)
			: base(client)
		{
			this.Exception = exception;
		}
	}
	#endregion

	#region NicoVideoCommentClienChatResultEventArgs Class
	/// <summary>
	/// <para>ニコニコ動画 動画コメントサーバへ送信したコメントの送信結果通知イベント情報を表します。</para>
	/// </summary>
	/// <seealso cref="LibNiconico.NiconicoApi.Videos.Comments.NicoVideoCommentClientEventArgsBase"/>
	public sealed class NicoVideoCommentClienChatResultEventArgs : NicoVideoCommentClientEventArgsBase
	{

		/// <summary>
		/// <para>送信したコメントの結果を取得します。</para>
		/// </summary>
		public NicoVideoChatResultComment ChatResult { get; internal set; }

		/// <summary>
		/// Holds the result for one submitted comment as given, with no null check.
		/// </summary>
		internal NicoVideoCommentClienChatResultEventArgs(INicoVideoCommentClient client, NicoVideoChatResultComment chatResult)
			: base(client)
		{
			this.ChatResult = chatResult;
		}

	}
	#endregion

	#region NicoVideoCommentClientChatEventArgs Class
	/// <summary>
	/// <para>ニコニコ動画 動画コメントサーバから取得したコメントのイベント情報を表します。</para>
	/// </summary>
	/// <seealso cref="LibNiconico.NiconicoApi.Videos.Comments.NicoVideoCommentClientEventArgsBase"/>
	public sealed class NicoVideoCommentClientChatEventArgs : NicoVideoCommentClientEventArgsBase
	{
		/// <summary>
		/// <para>取得したコメント情報を取得します。1つのイベントに1つ以上のコメントが存在する場合があります。</para> 
		/// </summary>
		public ICollection<NicoVideoChatComment> ChatComments { get; internal set; }

		/// <summary>
		/// The collection reference is stored without copying it and without a null check. Any
		/// later change made to that collection by its creator is therefore visible to handlers.
		/// </summary>
		internal NicoVideoCommentClientChatEventArgs(INicoVideoCommentClient client, ICollection<NicoVideoChatComment> chatcomments)
			: base(client)
		{
			this.ChatComments = chatcomments;
		}

	}
	#endregion

	#region NicoVideoCommentClientThreadCommentEventArgs Class
	/// <summary>
	/// <para>ニコニコ動画 動画コメントサーバから取得したスレッド情報を含むイベント情報を表します。</para> 
	/// </summary>
	/// <seealso cref="LibNiconico.NiconicoApi.Videos.Comments.NicoVideoCommentClientEventArgsBase"/>
	public sealed class NicoVideoCommentClientThreadCommentEventArgs : NicoVideoCommentClientEventArgsBase
	{

		/// <summary>
		/// <para>取得したスレッド情報コメントを取得します。</para> 
		/// </summary>
		public NicoVideoThreadComment ThreadComment { get; internal set; }

		/// <summary>
		/// Stores the parsed thread information as given; null is not rejected.
		/// </summary>
		internal NicoVideoCommentClientThreadCommentEventArgs(INicoVideoCommentClient client, NicoVideoThreadComment threadComment)
			: base(client)
		{
			this.ThreadComment = threadComment;
		}
	}
	#endregion

	#region NicoVideoCommentClientViewCounterEventArgs Class
	/// <summary>
	/// <para>ニコニコ動画 動画コメントサーバから通知された視聴数情報のイベント情報を表します。</para> 
	/// </summary>
	/// <seealso cref="LibNiconico.NiconicoApi.Videos.Comments.NicoVideoCommentClientEventArgsBase"/>
	public sealed class NicoVideoCommentClientViewCounterEventArgs : NicoVideoCommentClientEventArgsBase
	{

		/// <summary>
		/// 動画サーバから送信されたIDの値を取得します。
		/// </summary>
		public string Id { get; internal set; }
		
		/// <summary>
		/// <para>取得した視聴数データを取得します。再生中の動画のビデオIDが文字列として付加されています。</para> 
		/// </summary>
		public string Video { get; internal set; }

		/// <summary>
		/// <para>取得したマイリスト登録数を取得します。</para> 
		/// </summary>
		public int MyList { get; internal set; }

		/// <summary>
		/// Each parameter is assigned to its matching property, so the order of the assignments has
		/// no effect. MyList is an int, so a missing count reaches handlers as whatever value the
		/// caller passed, for example 0.
		/// </summary>
		internal NicoVideoCommentClientViewCounterEventArgs(INicoVideoCommentClient client, string id, string video, int mylist)
			: base(client)
		{
			this.Video = video;
			this.Id = id;
			this.MyList = mylist;
		}
	}
	#endregion

}
