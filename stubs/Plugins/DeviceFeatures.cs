// Stand-in for the device features the game calls (Android mail composer, iOS audio route): they log what they were given.
using UnityEngine;

public static class AndroidSocialGate
{
	public static void SendMail(string chooserTitle, string body, string subject, string recipients)
	{
		Host.Note("AndroidSocialGate.SendMail to: " + recipients + "; subject: " + subject + "; title: " + chooserTitle + "; body: " + body);
	}
}

public static class iPhoneSpeaker
{
	public static void ForceToSpeaker()
	{
		Host.Note("iPhoneSpeaker.ForceToSpeaker");
	}
}
