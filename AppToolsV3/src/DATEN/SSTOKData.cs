/*
 * Declares a ServiceStack GET request for user data whose typed response adds a Token to
 * UserCompleteData, plus a class holding a name, MIME type and ID.
 */
using System;
using System.Runtime.Serialization;
using ServiceStack;

namespace DATEN
{
	[Route("/stm_users/user_data/", "GET", Summary = "UserDataRequest", Notes = "Gets user data.")]
	public class UserDataWithTokenRequest : IReturn<UserDataWithTokenRequest.UserDataWithToken>
	{
		public class UserDataWithToken : UserCompleteData

		{
			[DataMember(Name = "Token")]
			public String Token { get; set; }

		}

	}


	public class AzureStorageDbClientData
	{
		public String Name { get; set; }
		public String MimeType { get; set; }
		public Int32 ID { get; set; }
	}
}
