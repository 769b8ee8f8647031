/*
 * Extends the alert status with profile fields read from the same getalertstatus root. Parse first
 * lets the base fill the user id, hash and message server. It then adds the name, prefecture, age,
 * sex, premium flag and community ids.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using LibNiconico.NiconicoApi.Extentions;

namespace LibNiconico.NiconicoApi.Alert
{
	public class NicoAlertAuthenticatedStatus : NicoAlertStatus
	{
		private ICollection<string> communities;

		public string UserName { get; private set; }

		public int UserAge { get; private set; }

		public string UserPrefecture { get; private set; }

		public string UserSex { get; private set; }

		public bool IsPremium { get; private set; }

		public IEnumerable<string> Communities
		{
			get { return communities; }
		}

		/// <summary>
		/// These defaults stand when the root element is missing: empty strings, age -1, not
		/// premium and an empty community list, so Communities is never null.
		/// </summary>
		internal NicoAlertAuthenticatedStatus()
		{
			UserName = "";
			UserAge = -1;
			UserPrefecture = "";
			UserSex = "";
			IsPremium = false;
			communities = new List<string>();
		}

		internal static new NicoAlertAuthenticatedStatus Parse(XDocument document)
		{
			var status = new NicoAlertAuthenticatedStatus();
			NicoAlertStatus.Parse(status, document);

			var element = document.Element("getalertstatus");
			if (element != null)
			{
				status.UserName = element.GetElementAsString("user_name");
				status.UserPrefecture = element.GetElementAsString("user_prefecture");
				status.UserAge = element.GetElementAsInt("user_age");
				status.UserSex = element.GetElementAsString("user_sex");
				status.IsPremium = element.GetElementAsBool("is_premium");

				var communitiesElement = element.Element("communities");
				if (communitiesElement != null)
				{
					// Each community_id child adds its text in document order. With no communities
					// element, the list stays empty.
					foreach (var community in communitiesElement.Elements("community_id"))
					{
						status.communities.Add(community.Value);
					}
				}
			}
			return status;
		}
	}
}
