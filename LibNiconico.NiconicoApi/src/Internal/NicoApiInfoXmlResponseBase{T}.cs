/*
 * Common base for alert API XML replies. The constructor reads the root's status attribute, its
 * first error code and its time attribute. It passes the code to the subclass's ParseErrorCode to
 * build the typed Error.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.Internal
{
	abstract public class NicoApiInfoXmlResponseBase<T>
	{
		public NicoApiResponseStatus Status { get; private set; }

		public T Error { get; private set; }

		public bool Succeed
		{
			get { return Status.Code == NicoApiResponseStatusCode.OK; }
		}

		public DateTime Time { get; private set; }

		internal NicoApiInfoXmlResponseBase(XDocument document)
		{
			var status = ParseStatus(document);
			// Matching ignores case, so "OK" and "ok" both give OK. An empty status, as from a
			// document with no root, gives Undefined.
			switch (status.ToLower())
			{
				case "ok": Status = new NicoApiResponseStatus(NicoApiResponseStatusCode.OK, status); break;
				case "fail": Status = new NicoApiResponseStatus(NicoApiResponseStatusCode.Fail, status); break;
				default: Status = new NicoApiResponseStatus(NicoApiResponseStatusCode.Undefined, status); break;
			}

			// This virtual call runs inside the base constructor, before any derived constructor
			// body. The override therefore must not rely on state that such a body sets.
			Error = ParseErrorCode(ParseError(document));

			Time = ParseTime(document);
		}

		private static string ParseStatus(XDocument document)
		{
			var elements = document.Elements().GetEnumerator();
			if (elements.MoveNext())
			{
				return elements.Current.GetAttributeAsString("status");
			}
			else
			{
				return "";
			}
		}

		private static DateTime ParseTime(XDocument document)
		{
			var elements = document.Elements().GetEnumerator();
			if (elements.MoveNext())
			{
				return elements.Current.GetAttributeAsLong("time").FromUnixTime();
			}
			else
			{
				return new DateTime();
			}
		}

		/// <summary>
		/// Looks only at error children of the root and returns the code text of the first. For
		/// example, &lt;x
		/// status="fail"&gt;&lt;error&gt;&lt;code&gt;not_permitted&lt;/code&gt;&lt;/error&gt;&lt;/x&gt;
		/// gives not_permitted; with no error element the result is an empty string.
		/// </summary>
		private static string ParseError(XDocument document)
		{
			var elements = document.Elements();
			var errors = elements.Elements("error").Select(element => element != null ? element.GetElementAsString("code") : "");
			if (errors.Count() >= 1)
			{
				var enumerator = errors.GetEnumerator();
				enumerator.MoveNext();
				return enumerator.Current;
			}
			else
			{
				return "";
			}
		}

		protected abstract T ParseErrorCode(string code);
	}
}
