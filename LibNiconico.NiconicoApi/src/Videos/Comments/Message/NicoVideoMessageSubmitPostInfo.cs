/*
 * Describes a comment post. The path is the message server's local path, the query is empty, and
 * the body is the message XML serialized as text.
 */
using System.IO;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;
using System;

namespace LibNiconico.NiconicoApi.Videos.Comments.Message
{
    internal sealed class NicoVideoMessageSubmitPostInfo : NicoUrlEncodedPostAble
    {
        internal Uri Ms { get; set; }

        internal XElement Message { get; set; }

        internal NicoVideoMessageSubmitPostInfo(Uri ms, XElement message)
        {
            this.Ms = ms;
            this.Message = message;
        }

        internal override string AsPath()
        {
            return this.Ms.LocalPath;
        }

        internal override string AsQuery()
        {
            return "";
        }

        internal override byte[] AsPostData()
        {
            var memoryStream = new MemoryStream();
            // Disposing the writer flushes its buffer into the stream before ToArray runs. Reading
            // earlier could miss bytes. ToArray still works after the MemoryStream is closed.
            using (StreamWriter writer = new StreamWriter(memoryStream))
            {
                // The text is encoded with StreamWriter's default encoding, which is UTF-8.
                writer.Write(this.Message.ToString());
            }

            return memoryStream.ToArray();
        }
    }
}
