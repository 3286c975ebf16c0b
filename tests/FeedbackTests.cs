/*
 * Opens the feedback and more-apps buttons in a bare main scene and reads the results from the
 * log. The feedback button composes a mail. The more-apps button opens the store link only after
 * the parental gate's sum is answered and only while the network is reachable.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.Com.Services.Feedback;
using UnityEngine;
using Xunit;
using static UnityEngine.Host;

public class FeedbackTests : GameTest
{
	private static void Open<T>() where T : Component
	{
		Load("MainScene", () => Button<T>("Button"));
		Click("Button");
	}

	// The parental gate's right answer, worked out from its question.
	private static string GateAnswer()
	{
		// Adds every number in the question, so a question with 3 and 4 gives 7.
		return Regex.Matches(NativeDialog.Message, @"\d+").Sum(m => int.Parse(m.Value)).ToString();
	}

	[Fact]
	public void FeedbackButtonComposesTheMail()
	{
		Open<FeedbackButton>();

		var mail = Assert.Single(Logs, l => l.StartsWith("AndroidSocialGate.SendMail"));
		Assert.Contains("to: support@feedback.example; subject: [Обратная связь] \"Нолик\", vYOUR_BUNDLE_VERSION (RU) [0]; title: ; body: Опишите подробно Ваш вопрос здесь:", mail);
		Assert.Contains("Не удалять: \n\n Stand-in player " + SystemInfo.operatingSystem + " English", mail);
		Assert.Matches(@"Time: \d\d/\d\d/\d{4} \d\d:\d\d:\d\d UTC[+-]\d", mail);
	}

	[Fact]
	public void MoreAppsOpensTheStoreOnlyPastTheParentalGateAndOnline()
	{
		Open<AnotherAppsOpenButton>();
		Assert.Equal("Только для родителей", NativeDialog.Title);
		// Any button other than the right sum closes the gate without opening anything.
		NativeDialog.Press(NativeDialog.Buttons.First(b => b != GateAnswer()));
		Assert.False(NativeDialog.IsShowing);
		Click("Button");
		NativeDialog.Press(GateAnswer());
		Assert.Contains("[OpenURL] https://play.google.com/store/apps/dev?id=0000000000000000000&hl=ru", Logs);
		Assert.Contains("Statistic: MOREAPPS / show_moreapps /  / 0", Logs);

		Application.reachability = NetworkReachability.NotReachable;
		Click("Button");
		NativeDialog.Press(GateAnswer());
		Assert.Equal("Для перехода необходимо подключение к интернету", NativeDialog.Message);
		// Offline, the gate still asks, but a message replaces the link, so the only URL logged is
		// the earlier one.
		Assert.Single(Logs, l => l.StartsWith("[OpenURL]"));
	}
}
