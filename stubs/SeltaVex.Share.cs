// Stand-in for SeltaVex.Share, the feedback mail composer: SendFeedback records the mail it was
// asked to compose (LastMail) and logs it; no mail leaves the machine.
using System;
using UnityEngine;

namespace SeltaVex
{
	public static class Share
	{
		public class Mail
		{
			public string To;
			public string Subject;
			public string Body;

			public override string ToString()
			{
				return "to " + To + ", \"" + Subject + "\": " + Body;
			}
		}

		/// <summary>Where feedback goes.</summary>
		public static string FeedbackAddress = "feedback@example.com";

		/// <summary>The last mail SendFeedback composed (null before the first).</summary>
		public static Mail LastMail { get; private set; }

		/// <summary>Opens a feedback mail to FeedbackAddress, with the device details in its body.</summary>
		public static void SendFeedback()
		{
			LastMail = new Mail
			{
				To = FeedbackAddress,
				Subject = "Feedback",
				Body = "OS: " + Environment.OSVersion + "\nLanguage: " + Application.systemLanguage + "\n\n"
			};
			Debug.Log("[Mail] compose " + LastMail);
		}
	}
}
