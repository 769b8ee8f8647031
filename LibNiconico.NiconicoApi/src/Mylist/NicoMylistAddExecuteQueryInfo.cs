using System.IO;
using System.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Mylist
{
	/// <summary>
	/// マイリスト登録処理クエリ情報
	/// </summary>
	public class NicoMylistAddExecuteQueryInfo : NicoUrlEncodedPostAble
	{
		/// <summary>
		/// <see cref="LibNiconico.NiconicoApi.Mylist.NicoMylistItem"/>
		/// 及び
		/// <see cref="LibNiconico.NiconicoApi.Mylist.NicoMylistAddRequestResponse"/>
		/// を指定してNicoMylistAddExecuteQueryInfo クラスの新しインスタンスを初期化します
		/// </summary>
		/// <param name="mylistItem">
		/// マイリストアイテム情報
		/// </param>
		/// <param name="response">
		/// マイリスト情報リクエストレスポンス情報
		/// </param>
		public NicoMylistAddExecuteQueryInfo(NicoMylistItem mylistItem, NicoMylistAddRequestResponse response)
			:
			this(mylistItem.Id, response.ItemType, response.ItemId, response.Token)
		{}
			
		/// <summary>
		/// リクエストに必要な情報を指定して
		/// マイリスト情報リクエストクラスの新しインスタンスを初期化します
		/// </summary>
		/// <param name="groupId">
		/// グループID
		/// </param>
		/// <param name="itemType">
		/// アイテムタイプ
		/// </param>
		/// <param name="itemId">
		/// アイテムID
		/// </param>
		/// <param name="token">
		/// トークン
		/// </param>
		private NicoMylistAddExecuteQueryInfo(
			string groupId, string itemType, string itemId, string token)
			: this(groupId, itemType, itemId, "", token)
		{}

		/// <summary>
		/// リクエストに必要な情報を指定して
		/// マイリスト情報リクエストクラスの新しインスタンスを初期化します
		/// </summary>
		/// <param name="groupId">
		/// グループID
		/// </param>
		/// <param name="itemType">
		/// アイテムタイプ
		/// </param>
		/// <param name="itemId">
		/// アイテムID
		/// </param>
		/// <param name="description">
		/// 説明文
		/// </param>
		/// <param name="token">
		/// トークン
		/// </param>
		private NicoMylistAddExecuteQueryInfo(
			string groupId, string itemType, string itemId, string description, string token)
		{
			GroupId = groupId;
			ItemType = itemType;
			ItemId = itemId;
			Description = description;
			Token = token;
		}
		
		/// <summary>
		/// These are settable after construction, so the posted body reflects whatever values they
		/// hold when AsPostData runs.
		/// </summary>
		public string GroupId { get; set; }
		public string ItemType { get; set; }
		public string ItemId { get; set; }
		public string Description { get; set; }
		public string Token { get; set; }

		internal override byte[] AsPostData()
		{
			// The stream is read after the writer is disposed; MemoryStream.ToArray still works on
			// a closed stream, so the order is safe to keep.
			var stream = new MemoryStream();
			var query = new QueryStrings();
			query.Add("group_id", GroupId);
			query.Add("item_type", ItemType);
			query.Add("item_id", ItemId);
			// Description is sent even when empty, because the four-argument constructor always
			// passes an empty string.
			query.Add("description", Description);
			query.Add("token", Token);
			// Disposing the writer flushes its buffer into the stream; reading the stream before
			// this would return missing or partial data.
			using (var writer = new StreamWriter(stream))
			{
				writer.Write(query.ToString());
			}
			return stream.ToArray();
		}

		internal override string AsPath()
		{
			// The whole request is sent as a form body to this path, so AsQuery adds nothing to
			// the URL.
			return "api/mylist/add";
		}

		internal override string AsQuery()
		{
			return "";
		}
	}
}
