/*
 * Checks the extra components through the test engine: the native notification request recorded in
 * Log, the multi-resolution helpers and component, an info panel and an example purchase and
 * rewarded-video flow. The tests build objects with Make, advance time with Host.Frame and assert
 * on component state or on lines written to Log.
 */
using UnityEngine;
using Xunit;

public class ExtrasTests : EngineTest {

	/// <summary>
	/// Every notification built here has a 24-hour delay. One 0.1 s frame runs before the component
	/// is returned, so the callers' asserts see what it did on that frame.
	/// </summary>
	static LocalNotification Notification (bool enabled, string text, bool debug) {
		LocalNotification notification = Make("Notification").AddComponent<LocalNotification>();
		notification.EnableLocalNotification = enabled;
		notification.NotificationText = text;
		notification.isDebugOn = debug;
		notification.HoursDelay = 24;
		Host.Frame(0.1f);
		return notification;
	}

	/// <summary>
	/// This is the shared prefix of the logged native call. The 1 that follows the opening
	/// parenthesis is part of both expected lines.
	/// </summary>
	const string Bridge = "AndroidJavaClass net.agasper.unitynotification.UnityNotificationManager.SetRepeatingNotification(1, ";

	[Fact]
	public void NotificationRepeatsDaily () {
		Notification(true, "Chase is on", false);

		// 24 h * 3600 s * 1000 = 86400000 ms appears as the delay and again later in the argument
		// list. The notification text fills both text slots.
		Assert.Contains(Bridge + "86400000, " + Application.productName + ", Chase is on, Chase is on, 86400000, 1, 1, 1, "
			+ "app_icon, app_icon, 16729156, com.unity3d.player.UnityPlayerActivity)", Log);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void DebugNotificationIsTheTestOneAfterTwoMinutes () {
		Notification(true, "Chase is on", true);

		// Debug mode replaces the text and uses 120000 ms (two minutes), even though the helper
		// set HoursDelay to 24.
		Assert.Contains(Bridge + "120000, " + Application.productName + ", TEST NOTIFICATION. DEBUG MODE IS ON., "
			+ "TEST NOTIFICATION. DEBUG MODE IS ON., 120000, ", Log);
	}

	[Theory]
	[InlineData(false, "Chase is on")]
	[InlineData(true, "")]
	public void NoNotificationWhenDisabledOrEmpty (bool enabled, string text) {
		// Either a disabled component or empty text must produce no native call at all.
		Notification(enabled, text, false);

		Assert.DoesNotContain("AndroidJavaClass", Log);
	}

	[Fact]
	public void MultiResolutionPlacesTheLayoutOnTheScreen () {
		Screen.width = 1920;
		Screen.height = 1080;
		// On a 1920x1080 screen, layout x doubles (480 to 960) and y grows by 1.6875 (320 to 540).
		// The multi-res factors asserted here are 1.185185 on x and 0.84375 on y.
		Assert.Equal(960, Utils.getX(480), 3);
		Assert.Equal(540, Utils.getY(320), 3);
		Assert.Equal(118.5185f, Utils.getMultiResX(100), 3);
		Assert.Equal(84.375f, Utils.getMultiResY(100), 3);
		Transform item = Make("Item").transform;
		item.localScale = new Vector3(1, 2, 3);
		item.localPosition = new Vector3(10, 20, 30);
		// Only x is scaled: scale 1 becomes 1.185185 and position 10 becomes 11.85185, while y and
		// z keep their values.
		Utils.makeMultiresObject(item);
		Assert.Equal(1.185185f, item.localScale.x, 4);
		Assert.Equal(11.85185f, item.localPosition.x, 3);
		Assert.Equal(new[] { 2f, 3f, 20f, 30f }, new[] { item.localScale.y, item.localScale.z, item.localPosition.y, item.localPosition.z });

		GameObject logo = Make("Logo");
		GUITexture texture = logo.AddComponent<GUITexture>();
		texture.pixelInset = new Rect(480, 320, 96, 64);
		logo.AddComponent<MultiresolutionObject>();
		// Two frames run before the check. The inset 480,320,96,64 becomes 960,540,192,108: x and
		// width by 2, y and height by 1.6875.
		Host.Frame(0.1f);
		Host.Frame(0.1f);
		Assert.Equal(new[] { 960f, 540f, 192f, 108f },
			new[] { texture.pixelInset.x, texture.pixelInset.y, texture.pixelInset.width, texture.pixelInset.height });
	}

	[Fact]
	public void InfoPanelOpensTheDocsOnlyWhenClicked () {
		Make("Info").AddComponent<SampleInfo>();

		Host.Frame(0.1f);
		Assert.Contains("iTween works with C#, JavaScript and Boo.", Log);
		Assert.DoesNotContain("OpenURL", Log);

		// The first frame only shows the text; the docs link opens only after the click.
		Host.Click("http://itween.pixelplacement.com");
		Host.Frame(0.1f);
		Assert.Contains("OpenURL http://itween.pixelplacement.com", Log);
	}

	[Fact]
	public void ExamplePurchaseIsUnpaidAndRewardedVideoRunsItsHandler () {
		exampleScript example = Make("Example").AddComponent<exampleScript>();

		// The purchase is reported as cancelled and never as successful. A frame runs before the
		// rewarded video is requested.
		example.purchaseIAppItem();
		Assert.Contains("Purchase Cancelled with SKU::com.pelderix.policesniperguard.unlockallguns", Log);
		Assert.DoesNotContain("Purchase Success", Log);

		Host.Frame(0.1f);
		example.showRewardedVideo();
		Assert.Contains("Rewarded Video Ad Shown", Log);
	}
}
