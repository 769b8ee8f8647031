/*
 * Reads typed values from the child elements or attributes of an XElement for the API response
 * classes. Each GetElementAs* or GetAttributeAs* method finds the node through GetElementFunc or
 * GetAttributeFunc and passes its text to the matching GetValueAs* converter, with null when the
 * node is missing. Any exception from the lookup or the conversion is rethrown as an XML parse
 * NicoApiException that names the node. A missing node therefore gives a default value, while
 * present but malformed text fails. Parse<T> instead searches all descendants and maps the first
 * match.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Exceptions;

namespace LibNiconico.NiconicoApi.Extentions
{
    /// 

    /// XNode/XElement拡張クラス
    /// 
    internal static class XElementExtention
    {
        /// 

        /// xml階層下の子ノードの値をintとして取得する
        /// 
        /// 取得するxml階層
        /// 子階層のタグ名
        /// 子タグ以下が存在しない場合は0
        internal static int GetElementAsInt(this XElement element, string name)
        {
            // Only a direct child named name is read; an empty element gives "", which int.Parse
            // rejects, so <count/> fails while a missing <count> gives 0.
            return GetElementFunc(
                value => GetValueAsInt(value),
                element, name
                );
        }

        internal static int GetValueAsInt(string value)
        {
            // int.Parse uses the current culture and throws FormatException or OverflowException,
            // for example on "abc" or "3000000000"; callers that go through GetElementFunc see
            // these wrapped.
            if (value != null)
                return int.Parse(value);
            return 0;
        }


        /// 

        /// xml階層下の子ノードの値をlongとして取得する
        /// 
        /// 取得するxml階層
        /// 子階層のタグ名
        /// 子タグ以下が存在しない場合は0
        internal static long GetElementAsLong(this XElement element, string name)
        {
            return GetElementFunc(
                value => GetValueAsLong(value),
                element, name
                );
        }

        internal static long GetValueAsLong(string value)
        {
            // Follows the same rules as GetValueAsInt but with the long range, so "3000000000"
            // parses here.
            if (value != null)
                return long.Parse(value);
            return 0;
        }

        /// 

        /// xml階層下の子ノードの値をstringとして取得する
        /// 
        /// 取得するxml階層
        /// 子階層のタグ名
        /// 子タグ以下が存在しない場合は""
        internal static string GetElementAsString(this XElement element, string name)
        {
            return GetElementFunc(
                value => GetValueAsString(value),
                element, name
                );
        }

        internal static string GetValueAsString(this string value)
        {
            // A missing node and an empty one both give "", so callers cannot tell them apart.
            if (value != null)
                return value;
            return "";
        }

        /// 

        /// xml階層下の子ノードの値をUriObjectとして取得する
        /// 
        /// 取得するxml階層
        /// 子階層のタグ名
        /// 子タグ以下が存在しない場合はnull
        internal static Uri GetElementAsUri(this XElement element, string name)
        {
            return GetElementFunc(
                value => GetValueAsUri(value),
                element, name
                );
        }

        internal static Uri GetValueAsUri(string value)
        {
            // Both null and "" give null; any other text must be an absolute URI, because the
            // Uri(string) constructor throws UriFormatException on a relative one such as
            // "/watch".
            if (value != null && value != "")
                return new Uri(value);
            return null;
        }

        /// 

        /// xml階層下の子ノードの値をDateTimeとして取得する
        /// 
        /// 取得するxml階層
        /// 子階層のタグ名
        /// 子タグ以下が存在しない場合はDateTime.Min
        internal static DateTime GetElementAsDateTime(this XElement element, string name)
        {
            return GetElementFunc(
                value => GetValueAsDateTime(value),
                element, name
                );
        }

        internal static DateTime GetValueAsDateTime(string value)
        {
            // DateTime.Parse uses the current culture; a missing node gives default(DateTime),
            // which equals DateTime.MinValue, not the current time.
            if (value != null)
                return DateTime.Parse(value);
            return new DateTime();
        }

        /// 

        /// xml階層下の子ノードの値をboolとして取得する
        /// 
        /// 取得するxml階層
        /// 子階層のタグ名
        /// 子タグ以下が存在しない場合はfalse
        internal static bool GetElementAsBool(this XElement element, string name)
        {
            return GetElementFunc(
                value => GetValueAsBool(value),
                element, name
                );
        }

        internal static bool GetValueAsBool(string value)
        {
            // The comparison is exact and case-sensitive: only "1" and "true" count as true, so
            // "True", "0" or a missing node all give false.
            return (value != null && (value == "1" || value == "true"));
        }

        /// 

        /// xml階層下の子ノードの値を取得する
        /// 子ノードが存在しない場合はnullを返す
        /// 
        /// 取得する型
        /// valueをTに変換する処理
        /// 取得するxml階層
        /// 子階層のタグ名
        /// 子タグ以下が存在しない場合はnull
        private static T GetElementFunc<T>(Func<string, T> func, XElement element, string name)
        {
            try
            {
                // A null element makes this line throw NullReferenceException, and the catch turns
                // that into a parse exception too.
                var child = element.Element(name);
                //子ノードがnullの場合はValueにnullを当てて処理を委譲
                return func(child == null ? null : child.Value);
            }
            catch (Exception ex)
            {
                throw NicoApiException.CreateXmlParseException(name, ex);
            }
        }

        /// 

        /// xml階層下の子属性の値を取得する
        /// 子ノードが存在しない場合はnullを返す
        /// 
        /// 
        /// valueをTに変換する処理
        /// 子属性を持つ階層
        /// 子階層のタグ名
        /// 
        internal static T GetAttributeFunc<T>(Func<string, T> func, XElement element, string name)
        {
            try
            {
                // The attribute is looked up on element itself; conversions and failures follow
                // the same rules as GetElementFunc.
                var child = element.Attribute(name);
                //子ノードがnullの場合はValueにnullを当てて処理を委譲
                return func(child == null ? null : child.Value);
            }
            catch (Exception ex)
            {
                throw NicoApiException.CreateXmlParseException(name, ex);
            }
        }



        /// 

        /// xml階層下の子属性の値をintとして取得する
        /// 
        /// 子属性を持つ階層
        /// 子階層のタグ名
        /// 
        internal static int GetAttributeAsInt(this XElement element, string name)
        {
            return GetAttributeFunc(
                value => GetValueAsInt(value),
                element, name);
        }

        /// 

        /// xml階層下の子属性の値をlongとして取得する
        /// 
        /// 子属性を持つ階層
        /// 子階層のタグ名
        /// 
        internal static long GetAttributeAsLong(this XElement element, string name)
        {
            return GetAttributeFunc(
                value => GetValueAsLong(value),
                element, name);
        }

        /// 

        /// xml階層下の子属性の値をstringとして取得する
        /// 
        /// 子属性を持つ階層
        /// 子階層のタグ名
        /// 
        internal static string GetAttributeAsString(this XElement element, string name)
        {
            return GetAttributeFunc(
                value => GetValueAsString(value),
                element, name);
        }

        /// 

        /// xml階層下の子属性の値をuriとして取得する
        /// 
        /// 子属性を持つ階層
        /// 子階層のタグ名
        /// 
        internal static Uri GetAttributeAsUri(this XElement element, string name)
        {
            return GetAttributeFunc(
                value => GetValueAsUri(value),
                element, name);
        }

        /// 

        /// xml階層下の子属性の値をDateTimeとして取得する
        /// 
        /// 子属性を持つ階層
        /// 子階層のタグ名
        /// 
        internal static DateTime GetAttributeAsDateTime(this XElement element, string name)
        {
            return GetAttributeFunc(
                value => GetValueAsDateTime(value),
                element, name);
        }

        /// 

        /// xml階層下の子属性をboolとして取得する
        /// 
        /// 子属性を持つ階層
        /// 子階層の属性値
        /// 
        internal static bool GetAttributeAsBool(this XElement element, string name)
        {
            return GetAttributeFunc(
                value => GetValueAsBool(value),
                element, name);
        }
        internal static T Parse<T>(this XElement element, XName name, Func<XElement, T> func)
        {
            // A null element, such as the result of a failed Element lookup, returns default(T)
            // instead of throwing.
            if (element == null) return default(T);
            // Descendants searches every depth in document order, so the first match may sit
            // inside a nested element; the Select runs lazily.
            var items = element.Descendants(name).Select(item => func(item));
            // Count() runs func over every match, and the new enumerator then runs it again for
            // the first match, whose result is returned; no match gives default(T), for example
            // null.
            if (items.Count() > 0)
            {
                var enumerator = items.GetEnumerator();
                enumerator.MoveNext();
                return enumerator.Current;
            }
            else
            {
                return default(T);
            }
        }
    }
}
