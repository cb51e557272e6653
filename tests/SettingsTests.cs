/*
 * Checks the settings screen, the in-level HUD and its feedback form by building their objects in
 * code with EngineHost, running frames, and asserting on saved game constants, analytics events,
 * alerts and opened URLs. Settings and Hud wire each control to its script the way the scenes do.
 * Most tests call one of them and then EngineHost.Step, so the scripts' first frame reads the
 * saved state. Settings keeps its controls in instance fields for the assertions, while Hud
 * returns its UIManager. The feedback tests point the form at a local HttpListener from
 * FeedbackServer and read the posted body there.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Firebase.Analytics;
using GameFramework.GameStructure;
using GameFramework.Localisation;
using GameFramework.Localisation.ObjectModel;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class SettingsTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this resets the host and clears the static
	/// analytics and alert logs that earlier tests filled.
	/// </summary>
	public SettingsTests()
	{
		EngineHost.Reset(null, "Settings");
		Scene.ForgetAnalytics();
		EtceteraAndroid.Alerts.Clear();
	}

	ControlSelect controls;
	Toggle abs;
	SegmentedControl languages;
	RectTransform languageList;
	SetPlayername playerName;
	GameObject privacy, icloud;

	// The Settings screen's objects, each control wired to its script as the scene wires it.
	void Settings()
	{
		EngineHost.Build(() =>
		{
			Scene.Make("GameManager").AddComponent<GameManager>();
			GameObject screen = Scene.Make("Settings");
			controls = screen.AddComponent<ControlSelect>();
			controls.SourceForEvent = "settings";
			controls.ControlsTypePanel = Scene.Make("ControlTypes", screen).AddComponent<SegmentedControl>();
			// Every control's listener is added by hand to mirror the scene's wiring. Without it,
			// a test that changes a control would never reach ControlSelect.
			controls.ControlsTypePanel.onValueChanged.AddListener(controls.SelectControlType);
			controls.ManualToggle = Scene.Make("Manual", screen).AddComponent<Toggle>();
			controls.ManualToggle.onValueChanged.AddListener(controls.SelectManualTransmission);
			controls.ManualToggleStatus = Scene.Make("ManualStatus", screen).AddComponent<Text>();
			controls.ONText = new LocalisableText(false, "ON");
			controls.OFFText = new LocalisableText(false, "OFF");
			controls.FlipToggle = Scene.Make("Flip", screen).AddComponent<Toggle>();
			controls.FlipToggle.onValueChanged.AddListener(controls.SelectDrivingType);
			controls.SteerSensitivity = Scene.Make("Sensitivity", screen).AddComponent<Slider>();
			controls.SteerSensitivity.onValueChanged.AddListener(controls.SelectSteeringSensitivity);
			controls.LeftHandControlImages = new[] { Scene.Make("LeftHand", screen).AddComponent<Image>() };
			controls.RightHandControlImages = new[] { Scene.Make("RightHand", screen).AddComponent<Image>() };
			abs = Scene.Make("ABS", screen).AddComponent<Toggle>();
			abs.gameObject.AddComponent<ABSToggle>().Screenname = "settings";

			GameObject button = Scene.Make("LanguageButton");
			Scene.Make("Label", button).AddComponent<Text>();
			GameObject list = Scene.Make("LanguageList", screen);
			var scroll = list.AddComponent<ScrollRect>();
			// The scroll rect moves languageList, the same object that holds the SegmentedControl
			// and CreateLanguageButtons. The language test reads its anchored position as the
			// scroll offset.
			scroll.content = languageList = (RectTransform)Scene.Make("Content", list).transform;
			list.AddComponent<ScrollRectSnapElement>();
			languages = languageList.gameObject.AddComponent<SegmentedControl>();
			var create = languageList.gameObject.AddComponent<CreateLanguageButtons>();
			// LanguageButton stays outside the screen as the prefab, and its Text child is the
			// label the language test reads from each created button.
			create.Prefab = button;
			languages.onValueChanged.AddListener(create.LanguageChanged);

			playerName = screen.AddComponent<SetPlayername>();
			playerName._playerName = Scene.Make("NameField", screen).AddComponent<InputField>();
			playerName._playerName.onEndEdit.AddListener(playerName.PlayernameChanged);
			playerName.DisplayName = Scene.Make("Name", screen).AddComponent<Text>();
			privacy = Scene.Make("Privacy", screen);
			privacy.AddComponent<Button>();
			privacy.AddComponent<OnButtonClickPrivacyPolicy>();
			icloud = Scene.Make("ICloud", screen);
			icloud.AddComponent<Text>();
			icloud.AddComponent<IcloudText>();
		});
	}

	// A level's HUD: the UIManager with the panels it lays out at start, over the level's GamePlayManager, and its
	// feedback form.
	static UIManager Hud()
	{
		UIManager ui = null;
		EngineHost.Build(() =>
		{
			Scene.Make("GameManager").AddComponent<GameManager>();
			Scene.Make("GamePlayManager").AddComponent<GamePlayManager>();
			ui = Scene.Make("HUD").AddComponent<UIManager>();
			// Every public GameObject field of UIManager gets a child named after the field, so
			// each panel the HUD shows or hides exists. The typed fields (steering, damage fill)
			// are set separately below.
			foreach (FieldInfo f in typeof(UIManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
				f.SetValue(ui, Scene.Make(f.Name, ui.gameObject));
			ui.LeftSteering = Scene.Make("LeftSteering", ui.gameObject).AddComponent<Steering>();
			ui.RightSteering = Scene.Make("RightSteering", ui.gameObject).AddComponent<Steering>();
			ui.DamageFill = Scene.Make("Damage", ui.gameObject).AddComponent<Image>();

			GameObject panel = Scene.Make("FeedbackPanel", ui.gameObject);
			var form = panel.AddComponent<FeedbackScript>();
			form.age = Dropdown(panel, "Age");
			form.gender = Dropdown(panel, "Gender");
			form.feedbackText = Scene.Make("Text", panel).AddComponent<InputField>();
			form.submitButton = Scene.Make("Submit", panel).AddComponent<Button>();
			form.submitButton.gameObject.AddComponent<Image>();
			// Submit is wired to FeedbackScript.feedback, and the feedback tests click it through
			// onClick.
			form.submitButton.onClick.AddListener(form.feedback);
			form.SubmitButtonText = Scene.Make("Label", form.submitButton.gameObject).AddComponent<Text>();
		});
		// One frame runs Start on the HUD and the form. That lays out the panels from the saved
		// controls and fills the form's drop-down lists.
		EngineHost.Step();
		return ui;
	}

	/// <summary>
	/// Gives a drop-down with a Title text child and no options. The age and gender options the
	/// tests read are added by the form itself.
	/// </summary>
	static Dropdown Dropdown(GameObject parent, string name)
	{
		var list = Scene.Make(name, parent).AddComponent<Dropdown>();
		Scene.Make("Title", list.gameObject).AddComponent<Text>();
		return list;
	}

	[Fact]
	public void ControlSelectShowsTheSavedControlsAndSavesEachChangeForTheHud()
	{
		// These are saved before the screen is built, so its first frame shows these values and
		// not the defaults.
		RALVENIXGameConstants.CurrentControlType = ControlType.STEERING;
		RALVENIXGameConstants.IsManualTransmission = true;
		RALVENIXGameConstants.CurrentDrivingType = DrivingType.LEFTHAND;
		RALVENIXGameConstants.tiltSensitivity = 7;
		Settings();
		EngineHost.Step();

		Assert.Equal((int)ControlType.STEERING, controls.ControlsTypePanel.selectedSegmentIndex);
		Assert.True(controls.ManualToggle.isOn);
		Assert.Equal("ON", controls.ManualToggleStatus.text);
		// The flip toggle stays off for left-hand driving, and only the left-hand images are
		// enabled.
		Assert.False(controls.FlipToggle.isOn);
		Assert.Equal(DrivingType.LEFTHAND, RALVENIXGameConstants.CurrentDrivingType);
		Assert.True(controls.LeftHandControlImages[0].enabled && !controls.RightHandControlImages[0].enabled);
		Assert.Equal(7f, controls.SteerSensitivity.value);

		// The listener is added after the first frame, so only the four changes below can count.
		// The assertion expects one of them to raise no OnDriveControlChanged, hence three.
		int changes = 0;
		controls.OnDriveControlChanged.AddListener(() => changes++);
		controls.ControlsTypePanel.selectedSegmentIndex = (int)ControlType.TOUCHBUTTONS;
		controls.ManualToggle.isOn = false;
		controls.FlipToggle.isOn = true;
		controls.SteerSensitivity.value = 3;

		Assert.Equal(3, changes);
		// The parameter is named after the chosen control type, and its value is the
		// SourceForEvent set in Settings.
		Assert.Contains(FirebaseAnalytics.Events, e => e.Name == "screen_button_tap" && (string)e["touchbuttons"] == "settings");
		Assert.Equal(3, RALVENIXGameConstants.tiltSensitivity);
		Assert.True(controls.RightHandControlImages[0].enabled);
		// A HUD built now reads the saved choices: the right-hand panel, touch buttons in place of
		// the right steering, and no manual gear button because manual was turned off.
		UIManager hud = Hud();
		Assert.True(hud.RHPanel.activeSelf && !hud.LHPanel.activeSelf);
		Assert.True(hud.touchButtonsRight.activeSelf && !hud.RightSteering.gameObject.activeSelf);
		Assert.False(hud.RightManualButton.activeSelf);
		// The host collects exceptions thrown by scripts instead of failing the test, so tests
		// assert the list is empty.
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheABSToggleShowsAndSavesABS()
	{
		Settings();
		EngineHost.Step();
		// With no saved value, the toggle starts on.
		Assert.True(abs.isOn);

		abs.isOn = false;

		Assert.False(RALVENIXGameConstants.ABSOn);
		// Disabling and re-enabling the object makes the toggle read the saved value again, which
		// is now off.
		abs.gameObject.SetActive(false);
		abs.gameObject.SetActive(true);
		Assert.False(abs.isOn);
	}

	[Fact]
	public void TheLanguageListHasAButtonPerLanguageScrollsToTheCurrentOneAndSavesAChoice()
	{
		// The language is set before the screen is built, so the list starts on Spanish.
		GlobalLocalisation.Language = "Spanish";
		Settings();
		// The list's layout group stacks the buttons, 100 high each.
		for (int i = 0; i < languageList.childCount; i++)
		{
			var item = (RectTransform)languageList.GetChild(i);
			item.sizeDelta = new Vector2(400, 100);
			item.anchoredPosition = new Vector2(0, -100 * i);
		}
		// Three seconds of frames let the list create its buttons, select the current language and
		// snap to it.
		EngineHost.Run(3f);

		Assert.Equal(new[] { "ENGLISH", "FRENCH", "SPANISH" }, Enumerable.Range(0, languageList.childCount)
			.Select(i => languageList.GetChild(i).GetComponentInChildren<Text>().text));
		// The buttons run English, French, Spanish, so Spanish is segment 2.
		Assert.Equal(2, languages.selectedSegmentIndex);
		Assert.Equal(350f, languageList.anchoredPosition.y, 0.1f);

		// Choosing segment 1 through the control switches the global language, and lookups come
		// from the French texts at once.
		languages.selectedSegmentIndex = 1;

		Assert.Equal("French", GlobalLocalisation.Language);
		Assert.Equal("Acheté", GlobalLocalisation.GetText("IAP.Purchased"));
	}

	[Fact]
	public void SetPlayernameShowsTheSavedNameAndSavesAnEdit()
	{
		Settings();
		EngineHost.Step();
		// Setting an InputField's text does not raise onEndEdit, so the end of the edit is invoked
		// by hand.
		playerName._playerName.text = "Alex";
		playerName._playerName.onEndEdit.Invoke("Alex");
		Assert.Equal("Alex", playerName.DisplayName.text);

		// Quitting and resetting with the same persistent path acts as a relaunch that keeps the
		// saved name.
		string saved = Application.persistentDataPath;
		EngineHost.Quit();
		EngineHost.Reset(saved, "Settings");
		Settings();
		EngineHost.Step();

		Assert.Equal("Alex", playerName._playerName.text);
		Assert.Equal("Alex", playerName.DisplayName.text);
	}

	// A form server on 127.0.0.1 at a free port, and the feedback form pointed at it.
	static HttpListener FeedbackServer(FeedbackScript form)
	{
		// Port 0 makes the OS pick a free loopback port. The probe is stopped at once so
		// HttpListener can bind that port.
		var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		// uploadurl is a private field, so reflection points the form at the local server's
		// /feedback path.
		typeof(FeedbackScript).GetField("uploadurl", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(form, "http://127.0.0.1:" + port + "/feedback");
		return server;
	}

	[Fact]
	public async Task TheFeedbackFormFillsItsListsEnablesSubmitWithTextAndPostsTheForm()
	{
		Hud();
		FeedbackScript form = FeedbackScript.feedbackScript;
		using HttpListener server = FeedbackServer(form);
		// The wait for a request starts before submit, so the post is caught whenever it arrives.
		Task<HttpListenerContext> post = server.GetContextAsync();

		Assert.Equal(new[] { "<CHOOSE>", "Girl", "Boy" }, form.gender.options.Select(o => o.text));
		Assert.Equal(new[] { "<CHOOSE>", "Below 13", "13 - 16", "17 - 20", "Above 21" }, form.age.options.Select(o => o.text));
		Assert.False(form.submitButton.interactable);
		// Text made only of spaces keeps submit disabled.
		form.feedbackText.text = "   ";
		EngineHost.Step();
		Assert.False(form.submitButton.interactable);
		form.feedbackText.text = "More cars please";
		// Age option 2 is "13 - 16" and gender option 1 is "Girl". The expected body below carries
		// them as age_group=13-16 and gender=F.
		form.age.value = 2;
		form.gender.value = 1;
		EngineHost.Step();
		Assert.True(form.submitButton.interactable);

		form.submitButton.onClick.Invoke();

		// WhenAny against a ten-second delay keeps the test from hanging when no post arrives.
		Assert.Same(post, await Task.WhenAny(post, Task.Delay(10000)));
		HttpListenerContext request = await post;
		string body = new StreamReader(request.Request.InputStream).ReadToEnd();
		// Closing the response lets the form's request finish.
		request.Response.Close();
		Assert.Equal("/feedback", request.Request.Url.AbsolutePath);
		Assert.Equal("game_id=da2_android&feedback=More+cars+please&age_group=13-16&gender=F&v=1.6&device=Host+Device", body);
		// After a post, the form hides itself and clears its text.
		Assert.False(form.gameObject.activeSelf);
		Assert.Equal("", form.feedbackText.text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ThePrivacyPolicyButtonOpensItsPage()
	{
		Settings();
		EngineHost.Step();
		privacy.GetComponent<Button>().onClick.Invoke();

		// Exactly one URL is opened, the privacy page, and the ICloud object ends up inactive.
		Assert.Single(EngineHost.OpenedUrls, u => u.EndsWith("/privacy-policy-mobile.asp"));
		Assert.False(icloud.activeSelf);
	}

	[Fact]
	public async Task OfflineTheFeedbackAndPrivacyButtonsSaySoAndNothingIsPosted()
	{
		UIManager hud = Hud();
		Settings();
		EngineHost.Step();
		FeedbackScript form = FeedbackScript.feedbackScript;
		using HttpListener server = FeedbackServer(form);
		Task<HttpListenerContext> post = server.GetContextAsync();
		// Reachability is turned off only after the scenes have run their first frame, just before
		// the taps.
		Application.internetReachability = NetworkReachability.NotReachable;

		hud.ShowFeedbackPanel();
		privacy.GetComponent<Button>().onClick.Invoke();
		form.feedbackText.text = "Hello";
		form.submitButton.onClick.Invoke();
		EngineHost.Step();

		Assert.Contains("NO INTERNET CONNECTION.: YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", EtceteraAndroid.Alerts);
		Assert.Contains("Please check your network: You need to be online to continue.", EtceteraAndroid.Alerts);
		Assert.DoesNotContain("SUCCESS: YOUR FEEDBACK IS SUCCESSFULLY SUBMITTED.", EtceteraAndroid.Alerts);
		Assert.Equal("Hello", form.feedbackText.text);
		Assert.Empty(EngineHost.OpenedUrls);
		// The 300 ms delay wins the race, which shows the form sent nothing.
		Assert.NotSame(post, await Task.WhenAny(post, Task.Delay(300)));
	}
}
