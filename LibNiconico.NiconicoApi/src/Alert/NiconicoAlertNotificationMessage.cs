/*
 * Alert notifications reuse the chat comment model: Parse builds an instance through the private
 * constructor and hands it with the element to the base class's static Parse, which populates it,
 * so reading the attributes and body stays in one place.
 */
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Internal;

namespace LibNiconico.NiconicoApi.Alert
{
    /// <summary>
    /// アラート通知メッセージを表します。
    /// Bodyは「放送ID,コミュニティID,ユーザーID」です。
    /// </summary>
    public sealed class NiconicoAlertNotificationMessage : NicoXmlSocketChatComment
    {
        private NiconicoAlertNotificationMessage() { }

        /// <summary>
        /// <see cref="XElement"/>から<see cref="NiconicoAlertNotificationMessage"/>のインスタンスを生成します。
        /// </summary>
        public static NiconicoAlertNotificationMessage Parse(XElement message)
        {
            var returnValue = new NiconicoAlertNotificationMessage();
            NicoXmlSocketChatComment.Parse(returnValue, message);
            return returnValue;
        }
    }
}
