/*
 * Reads the HTML form returned by the mylist add request into the values the later add call needs:
 * the user's mylists, the item type and id from inputs, and a token from an inline script. All
 * fields start empty, and an exception keeps whatever was collected before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace LibNiconico.NiconicoApi.Mylist
{
	/// <summary>
	/// マイリスト情報リクエストのレスポンスを格納するクラス
	/// </summary>
	public sealed class NicoMylistAddRequestResponse
	{
		/// <summary>
		/// Group 1 captures the quoted text assigned to NicoAPI.token; for NicoAPI.token = "abc";
		/// it yields abc.
		/// </summary>
		private static readonly Regex nicoApiTokenRegex =
			new Regex("NicoAPI.token\\s*\\=\\s*\\\"([^\\\"]+)\\\";");

		private List<NicoMylistItem> mylistItems;

		private NicoMylistAddRequestResponse(XDocument document)
		{
			// Empty defaults mean callers get empty strings, not null, when a value is absent or
			// parsing stops early.
			mylistItems = new List<NicoMylistItem>();
			ItemId = "";
			ItemType = "";
			Token = "";
			try
			{
				// Only the first optgroup labelled 個別マイリスト supplies items.
				var optionGroups = document.Descendants("optgroup")
					.Where(element => element.Attribute("label").Value == "個別マイリスト");

				if (optionGroups.Count() > 0)
				{
					// Each child with a value attribute becomes an item built from that value and
					// the element's text.
					var options = optionGroups.First().Elements()
						.Where(element => element.Attribute("value") != null && element.Value != null)
						.Select(element => new NicoMylistItem(element.Attribute("value").Value, element.Value));

					mylistItems.AddRange(options);
				}

				// The first input named item_type that has a value wins.
				var itemType = document.Descendants("input")
					.Where(element =>
						element.Attribute("name") != null &&
						element.Attribute("name").Value == "item_type" &&
						element.Attribute("value") != null)
					.Select(element => element.Attribute("value").Value);

				if (itemType.Count() > 0)
				{
					ItemType = itemType.First();
				}

				var itemId = document.Descendants("input")
					.Where(element =>
						element.Attribute("name") != null &&
						element.Attribute("name").Value == "item_id" &&
						element.Attribute("value") != null)
					.Select(element => element.Attribute("value").Value);

				if (itemId.Count() > 0)
				{
					ItemId = itemId.First();
				}

				// Only inline scripts with an explicit text/javascript type are searched, and the
				// first regex match becomes the token.
				var inlinedScripts = document.Descendants("script")
					.Where(element =>
						element.Attribute("src") == null && //外部参照でなく
						element.Attribute("type") != null && //typeが指定されているのは
						element.Attribute("type").Value == "text/javascript"); //javascriptの場合

				if (inlinedScripts.Count() > 0)
				{
					var capturedMatches = inlinedScripts
						.Where(element => element.FirstNode != null)
						.Select(element =>
							nicoApiTokenRegex.Match(element.FirstNode.ToString()))
						.Where(match => match.Success)
						.Select(match => match.Groups[1].Value);

					if (capturedMatches.Count() > 0)
					{
						Token = capturedMatches.First();
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions are swallowed so an unexpected page still yields a response with its
				// defaults.
				ignoreException(e);
			}
		}

		internal static NicoMylistAddRequestResponse Parse(XDocument document)
		{
			return new NicoMylistAddRequestResponse(document);
		}

		private static void ignoreException(Exception e)
		{
		}

		/// <summary>
		/// 解析したマイリスト情報を取得します
		/// </summary>
		public IEnumerable<NicoMylistItem> MylistItems { get { return mylistItems; } }

		public string ItemId { get; private set; }

		public string Token { get; private set; }

		public string ItemType { get; private set; }
	}
}
