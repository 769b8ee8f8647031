/*
 * Wraps one alert API ticket string fixed at construction; IsSetAuth reports false while that
 * ticket is null or empty, and true for any other value.
 */
namespace LibNiconico.NiconicoApi.Alert
{
    /// <summary>
    /// ニコ生アラートの認証情報(チケット)を保持します。
    /// </summary>
    internal sealed class NiconicoAlertAuth
    {
        internal NiconicoAlertAuth(string ticket)
        {
            Ticket = ticket;
        }

        /// <summary>
        /// アラートAPIのチケット
        /// </summary>
        internal string Ticket { get; private set; }

        /// <summary>
        /// チケットがセットされているかどうか
        /// </summary>
        internal bool IsSetAuth
        {
            get { return !string.IsNullOrEmpty(Ticket); }
        }
    }
}
