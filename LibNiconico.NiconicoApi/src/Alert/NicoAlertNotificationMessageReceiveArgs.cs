/*
 * Event data carrying one batch of alert notification messages. The collection passed in is stored
 * as is, without a copy.
 */
using System;
using System.Collections.Generic;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertNotificationMessageReceiveArgs : EventArgs
	{
		internal NicoAlertNotificationMessageReceiveArgs(ICollection<NiconicoAlertNotificationMessage> messages)
		{
			Messages = messages;
		}

		public ICollection<NiconicoAlertNotificationMessage> Messages { get; private set; }
	}
}
