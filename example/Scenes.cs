// The host's scenes, built in code: only the objects that the scripts look up or attach to, with
// the inspector values they read, blank placeholder sprites and clips, and a Button with a
// Collider2D for each action a player takes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static readonly string[] Teams = { "India", "Australia", "England", "Pakistan", "South Africa", "New Zealand", "Sri Lanka", "West Indies", "Bangladesh" };
	static readonly string[] Cups = { "Fairplay Cup", "Champions Cup", "Power Cup" };

	public static void Register()
	{
		// Each scene name is paired with the method that builds its objects; Program starts from
		// "Intro", and the other names are the ones the scripts' load actions ask for.
		Engine.RegisterScene("Intro", Intro);
		Engine.RegisterScene("TournamentSelection", TournamentSelectionScene);
		Engine.RegisterScene("PlayerTeamSelection", PlayerTeamSelection);
		Engine.RegisterScene("OpponentTeamSelection", OpponentTeamSelection);
		Engine.RegisterScene("MatchUp", MatchUp);
		// The loading screen needs nothing but its label, so it is built inline.
		Engine.RegisterScene("Loading", () => Text("Loading Label", 0, 0, "Loading"));
		Engine.RegisterScene("Match", Match);
		// Both end screens share one builder, and the flag decides whether stars and a Next button
		// appear.
		Engine.RegisterScene("LevelWin", () => LevelEnd(true));
		Engine.RegisterScene("LevelLose", () => LevelEnd(false));
		Engine.RegisterScene("SemifinalFinalScreen", SemifinalFinalScreen);
		Engine.RegisterScene("WinningScreen", WinningScreen);
		Engine.RegisterScene("Store", Store);
	}

	/// <summary>
	/// Every GameObject carries a Transform, so finding all Transforms yields the objects
	/// themselves; Program.Look lists them in this order.
	/// </summary>
	public static IEnumerable<GameObject> ActiveObjects()
	{
		return ((Transform[])Object.FindObjectsOfType(typeof(Transform))).Select(t => t.gameObject);
	}

	// Helpers: an object at a place, a sprite, a text, a clickable game Button.

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local position, so x, y and z are offsets from the parent.
		// For example, a Yes Button at (-2, 0) under a popup at (0, 100) ends up at (-2, 100).
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A placeholder sprite that holds only its name, which is what Look prints.
	/// </summary>
	static Sprite Sprite(string name) { return new Sprite { name = name }; }

	static GameObject Image(string name, string sprite, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject go = Obj(name, x, y, 0, parent);
		// The object's name and its sprite's name can differ; callers that pass "blank" get an
		// empty picture for a script to fill in later.
		go.AddComponent<SpriteRenderer>().sprite = Sprite(sprite);
		return go;
	}

	static TextMesh Text(string name, float x, float y, string text = "", GameObject parent = null)
	{
		TextMesh mesh = Obj(name, x, y, 0, parent).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static GameObject Clickable(string name, float x, float y, GameObject parent)
	{
		// The sprite takes the object's name, and the Collider2D makes the object hit-testable,
		// which is what lets OnMouseDown handlers such as Button's receive clicks.
		GameObject go = Image(name, name, x, y, parent);
		go.AddComponent<Collider2D>();
		return go;
	}

	static GameObject Btn(string name, string action, float x = 0, float y = 0, GameObject parent = null, GameObject target = null)
	{
		GameObject go = Clickable(name, x, y, parent);
		Button b = go.AddComponent<Button>();
		// With no target, Button looks up the MatchManager's object on the first click, so most
		// actions here are MatchManager messages.
		b.Action = action;
		b.target = target;
		return go;
	}

	static GameObject ConfirmPopUp(string yesAction)
	{
		GameObject popup = Obj("ConfirmPopUp", 0, 100);
		Btn("Yes Button", yesAction, -2, 0, popup);
		// The No button has no target, so HideConfirmPopup goes to the MatchManager.
		Btn("No Button", "HideConfirmPopup", 2, 0, popup);
		return popup;
	}

	static Sprite[] TeamSprites(string suffix)
	{
		// The result is in Teams order, so sprite i belongs to Teams[i]. For example, the suffix
		// "_Semi" gives "India_Semi" at index 0.
		return Teams.Select(t => Sprite(t + suffix)).ToArray();
	}

	static SetTeamSprite TeamSprite(string name, float x, Sprite[] sprites)
	{
		// The component starts with a blank sprite and receives the whole sprite array to choose
		// from.
		SetTeamSprite s = Image(name, "blank", x, 0).AddComponent<SetTeamSprite>();
		s.Teams = sprites;
		return s;
	}

	/// <summary>
	/// The camera sits at z -10, behind everything built at z 0 and in front of the store at z -5.
	/// </summary>
	static void Camera() { Obj("Main Camera", 0, 0, -10); }

	// Target ranges: each cup is 20 runs harder than the one before; later matches are harder.
	static TargetScoreSettings.TournamentSettings Targets(string cup, int add)
	{
		TargetScoreSettings.TournamentSettings t = new TargetScoreSettings.TournamentSettings(cup);
		// Round1 and Round2 must already hold at least eight entries, because the loop writes into
		// them by index. Each range is 10 runs wide and climbs 5 runs per match. With add 20 and m
		// 3, Round1 is (65, 75) and Round2 is (105, 115).
		for (int m = 0; m < 8; m++)
		{
			t.Round1[m] = new Vector2(30 + add + 5 * m, 40 + add + 5 * m);
			t.Round2[m] = new Vector2(70 + add + 5 * m, 80 + add + 5 * m);
		}
		// Still with add 20, the semifinal is (135, 145) and the final is (145, 155).
		t.SemiFinal = new Vector2(115 + add, 125 + add);
		t.Final = new Vector2(125 + add, 135 + add);
		return t;
	}

	static void Intro()
	{
		// This one object carries the audio, ads, achievements, targets and match state. No other
		// scene builds a MatchManager, and Button looks one up when its target is empty, so the
		// untargeted buttons in later scenes depend on this object.
		GameObject mm = Obj("MatchManager");
		mm.AddComponent<AudioSource>();
		mm.AddComponent<MopubAds>();
		mm.AddComponent<AchievementManager>();
		TargetScoreSettings ts = mm.AddComponent<TargetScoreSettings>();
		ts.Fairplay = Targets("Fairplay", 0);
		ts.Champions = Targets("Champions", 20);
		ts.Power = Targets("Power", 40);
		MatchManager m = mm.AddComponent<MatchManager>();
		m.IntroWinSound = new AudioClip { name = "IntroWinSound" };
		m.LoseSound = new AudioClip { name = "LoseSound" };
		m.InGameSound = new AudioClip { name = "InGameSound" };
		m.SemifinalTeams = new[] { "Australia", "England", "Pakistan", "South Africa" };
		m.RateDiff = 1;
		Camera();
		Btn("New Game Button", "NewGame", 0, 2);
		Btn("Continue Button", "ContinueGame", 0, 0);
		// This is built with Clickable rather than Btn, so it has no Button component;
		// SoundButtonScript carries its own Action and three state sprites.
		GameObject sound = Clickable("Sound Button", 5, -3, null);
		SoundButtonScript s = sound.AddComponent<SoundButtonScript>();
		s.Action = "SoundControl";
		s.SoundBOn = Sprite("SoundOn");
		s.SoundBDown = Sprite("SoundDown");
		s.SoundBOff = Sprite("SoundOff");
		Btn("More Games Button", "MoreGames", -5, -3);
		Btn("Rate Button", "RateUs", 0, -3);
		ConfirmPopUp("LoadNewGame");
		Obj("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
	}

	static void TournamentSelectionScene()
	{
		Camera();
		GameObject screen = Obj("TournamentSelectScreen");
		// The codes follow the Cups order: index 0 is the Fairplay Cup, 1 the Champions Cup and 2
		// the Power Cup.
		string[] codes = { "FP", "CC", "PC" };
		for (int i = 0; i < 3; i++)
		{
			// The cups sit at x -5, 0 and 5, and each object is named after its cup.
			TournamentSelection t = Clickable(Cups[i], -5 + 5 * i, 0, screen).AddComponent<TournamentSelection>();
			t.UnlockedSprite = Sprite(Cups[i] + " Unlocked");
			t.LockedSprite = Sprite(Cups[i] + " Locked");
			t.CNDone = codes[i];
		}
		// The lookup works only after the loop above has created the object named "Champions Cup".
		// Both popups' OK buttons send HideConfirmPopup to that cup's script instead of to the
		// MatchManager.
		GameObject champions = GameObject.Find("Champions Cup");
		foreach (string popup in new[] { "CCPopup", "MBPopup" })
			Btn(popup + " OK Button", "HideConfirmPopup", 0, -2, Obj(popup, 0, 100), champions);
		ConfirmPopUp("OpponentSelectScreen");
		Btn("Back Button", "LoadIntroScreen", -7, -4, screen);

		// The cabinet is built at x 200, far from the selection screen, and its arrays are filled
		// by cup index so that entry i matches Cups[i].
		GameObject cabinetObject = Obj("TrophyCabinet", 200, 0);
		TrophyCabinet cabinet = cabinetObject.AddComponent<TrophyCabinet>();
		cabinet.TournamentSelectScreen = screen;
		for (int i = 0; i < 3; i++)
		{
			cabinet.Trophies[i] = Image(Cups[i] + " Trophy", Cups[i] + " Trophy Locked", -5 + 5 * i, 0, cabinetObject).GetComponent<SpriteRenderer>();
			cabinet.Spotlights[i] = Image(Cups[i] + " Spotlight", "Spotlight", -5 + 5 * i, 2, cabinetObject);
			cabinet.TrophiesUnlocked[i] = Sprite(Cups[i] + " Trophy");
			cabinet.TrophiesLocked[i] = Sprite(Cups[i] + " Trophy Locked");
		}
		// Both the show and the hide buttons target the cabinet object, so these messages reach
		// TrophyCabinet and not the MatchManager.
		Btn("Trophy Cabinet Button", "ShowTrophyCabinet", 7, -4, screen, cabinetObject);
		Btn("Cabinet Back Button", "HideTrophyCabinet", -7, -4, cabinetObject, cabinetObject);
	}

	static void PlayerTeamSelection()
	{
		Camera();
		for (int i = 0; i < Teams.Length; i++)
		{
			// Nine badges spread from x -8 to 8, each named after its team. Badges carry
			// TeamSelect instead of a Button, so the click handling lies in that script.
			GameObject badge = Image(Teams[i], Teams[i], -8 + 2 * i, 0);
			badge.AddComponent<Collider2D>();
			badge.AddComponent<TeamSelect>();
		}
		// The selection marker is found by this exact name.
		Obj("TeamSelected");
		Text("SelectedTeam", 0, 3);
		Btn("Continue Button", "LoadOpponentSelectScene", 5, -4);
		ConfirmPopUp("OpponentSelectScreen");
	}

	static void OpponentTeamSelection()
	{
		Camera();
		GameObject arrange = Obj("ArrangeTeams");
		ArrangeTeams a = arrange.AddComponent<ArrangeTeams>();
		// Eight slots, Team1 to Team8, sit from x -7 to 7 under ArrangeTeams.
		for (int i = 0; i < 8; i++) Obj("Team" + (i + 1), -7 + 2 * i, 0, 0, arrange);
		for (int i = 0; i < Teams.Length; i++)
		{
			// Badges start off screen at y -10 with no parent. OppTeamSelect uses the object's
			// name as the opponent, so the name must stay the team name; its Awake needs the
			// SpriteRenderer that Clickable adds.
			GameObject badge = Clickable(Teams[i], 0, -10, null);
			OppTeamSelect o = badge.AddComponent<OppTeamSelect>();
			o.UnlockedSprite = Sprite(Teams[i]);
			o.LockedSprite = Sprite(Teams[i] + " Locked");
			// Badge i is stored at the same index as Teams[i].
			a.AllTeams[i] = badge;
		}
		// OppTeamSelect finds this marker by name and moves it under the clicked badge.
		Obj("TeamSelected");
		Btn("Play Button", "LoadMatchUpScreen", 5, -4);
		Btn("Back Button", "LoadTournamentSelection", -5, -4);
	}

	static void MatchUp()
	{
		Camera();
		TeamSprite("PlayerTeam", -4, TeamSprites(""));
		TeamSprite("OpponentTeam", 4, TeamSprites(""));
		Text("TargetScore", 0, -2);
		// The shadow is offset 0.1 right and down from the score text.
		Text("TargetScoreShadow", 0.1f, -2.1f);
		SetTrophy trophy = Image("Trophy", "blank", 0, 2).AddComponent<SetTrophy>();
		trophy.Fairplay = Sprite("Fairplay Cup Trophy");
		trophy.Champions = Sprite("Champions Cup Trophy");
		trophy.Power = Sprite("Power Cup Trophy");
		Btn("Play Button", "LoadMatch", 5, -4);
		Btn("Back Button", "LoadOpponentSelectScene", -5, -4);
	}

	static void SemifinalFinalScreen()
	{
		Camera();
		// The nine "_Semi" sprites come first in Teams order, and the locked sprite sits at index
		// 9, just past the last team.
		Sprite[] sprites = TeamSprites("_Semi").Concat(new[] { Sprite("Single_Team_locked_3") }).ToArray();
		TeamSprite("SemifinalTeam", -4, sprites);
		TeamSprite("FinalTeam", 4, sprites);
		Btn("Play Button", "NextMatch", 5, -4);
		Btn("Back Button", "LoadTournamentSelection", -5, -4);
	}

	static void LevelEnd(bool won)
	{
		Camera();
		if (won)
		{
			// Stars exist only on a win; the three images are stacked at the same spot.
			GameObject stars = Obj("Stars", 0, 3);
			ShowStars s = stars.AddComponent<ShowStars>();
			s.Star1 = Image("Star1", "Star1", 0, 0, stars);
			s.Star2 = Image("Star2", "Star2", 0, 0, stars);
			s.Star3 = Image("Star3", "Star3", 0, 0, stars);
			Btn("Next Button", "NextMatch", 6, -4);
		}
		Text("Match Status", 0, 1, "").gameObject.AddComponent<UpdateMatchStatus>();
		Btn("Replay Button", "ReplayPopUp", 0, -4);
		Btn("TeamSelect Button", "TeamSelectPopUp", -6, -4);
		GameObject popups = Obj("PopUps");
		popups.AddComponent<PopUp>();
		// Each pair is a popup name and the action its Yes button sends to the MatchManager. The
		// No buttons send Hide to the PopUps object, where the PopUp script lives.
		string[][] popupActions = { new[] { "Replay", "ReplayMatch" }, new[] { "TeamSelect", "LoadPlayerSelectScene" } };
		foreach (string[] p in popupActions)
		{
			GameObject popup = Obj(p[0], 0, 100, 0, popups);
			Btn(p[0] + " Yes Button", p[1], -2, 0, popup);
			Btn(p[0] + " No Button", "Hide", 2, 0, popup, popups);
		}
		ShareButtons();
		Btn("Home Button", "LoadIntroScreen", -8, 4);
		Btn("Store Button", "StoreMenu", 8, 4);
	}

	static void ShareButtons()
	{
		// Shared by the win, lose and winning screens, in a row at y -6.
		Btn("Facebook Button", "FB", -3, -6);
		Btn("Twitter Button", "Twitter", 0, -6);
		Btn("Mail Button", "Mail", 3, -6);
	}

	static void WinningScreen()
	{
		Camera();
		// The winning team's image uses the unsuffixed team sprites in Teams order.
		Image("Winning Team", "blank", 0, 0).AddComponent<SetWinningTeam>().Teams = TeamSprites("");
		GameObject trophies = Obj("Trophies", 0, 3);
		SetWinningTrophy w = trophies.AddComponent<SetWinningTrophy>();
		w.Fairplay = Image("Fairplay Trophy", "Fairplay Cup Trophy", 0, 0, trophies);
		w.Champions = Image("Champions Trophy", "Champions Cup Trophy", 0, 0, trophies);
		w.Power = Image("Power Trophy", "Power Cup Trophy", 0, 0, trophies);
		Btn("Continue Button", "LoadNewGame", 6, -4);
		ShareButtons();
	}

	// The match. Depth z runs from the bowler (250) to the batsman (8); x is off (-) to leg (+).
	// The bowling paths end at the crease: a middle ball there hits the stumps, an LB ball the
	// pads, in the last 2% of the path (z 12.5 to 8), after the batsman's hit window opens at 95%.
	// A ball covers less than 2% of its path in a frame.

	static readonly Vector3 Release = new Vector3(0, 6, 250);

	static void BowlPath(GameObject holder, string name, float x, float y, bool good)
	{
		iTweenPath p = holder.AddComponent<iTweenPath>();
		p.pathName = name;
		// Three nodes: the release point, a bounce at half the final x on the ground, and the end
		// at the crease. A good length bounces at z 60 and a short ball at z 100. For example,
		// GoodOffBall1 runs (0,6,250), (-1,0,60), (-2,1,8).
		p.nodes = new[] { Release, new Vector3(x * 0.5f, 0, good ? 60 : 100), new Vector3(x, y, 8) };
	}

	static void BowlPaths(GameObject holder, string prefix)
	{
		// Names are the prefix followed by the kind, so the spin set reads "SpinGoodOffBall1" and
		// so on. Balls that end at y 1 reach stump height, LB balls end at y -1.5 at pad height,
		// and wides end at |x| 3 or 4.
		BowlPath(holder, prefix + "GoodOffBall1", -2, 1, true);
		BowlPath(holder, prefix + "GoodLegBall1", 2, 1, true);
		BowlPath(holder, prefix + "GoodMiddleBall1", 0, 1, true);
		BowlPath(holder, prefix + "ShortOffBall1", -2, 1, false);
		BowlPath(holder, prefix + "ShortMiddleBall1", 0, 1, false);
		BowlPath(holder, prefix + "GoodOffBall1LB", -1, -1.5f, true);
		BowlPath(holder, prefix + "GoodMiddleBall1LB", 0, -1.5f, true);
		BowlPath(holder, prefix + "ShortLegBall1LB", 1, -1.5f, false);
		BowlPath(holder, prefix + "GoodOffWide", -4, 1, true);
		BowlPath(holder, prefix + "ShortOffBall2CloseWide", -3, 1, false);
		BowlPath(holder, prefix + "GoodLegBall2CloseWide", 3, 1, true);
	}

	static void ShotPath(GameObject holder, string name, float x, float y, float z)
	{
		iTweenPath p = holder.AddComponent<iTweenPath>();
		p.pathName = name;
		// The shot starts at the batsman (0, 1, 8) and arcs 4 units above its end height, halfway
		// in depth. For example, CoverFour runs (0,1,8), (-15,4,49), (-30,0,90).
		p.nodes = new[] { new Vector3(0, 1, 8), new Vector3(x * 0.5f, y + 4, (z + 8) / 2), new Vector3(x, y, z) };
	}

	static Animator Clips(GameObject go, string defaultState, params Animator.Clip[] clips)
	{
		Animator anim = go.AddComponent<Animator>();
		anim.DefaultState = defaultState;
		anim.Clips.AddRange(clips);
		return anim;
	}

	static Animator.Clip Clip(string trigger, string tag, float length, params object[] events)
	{
		Animator.Clip clip = new Animator.Clip { Trigger = trigger, State = trigger, Tag = tag, Length = length };
		// Events come as alternating time and name pairs, so the count must be even and each time
		// must be passed as a float, such as 0f rather than 0, or the unboxing cast fails.
		for (int i = 0; i < events.Length; i += 2) clip.Events[(float)events[i]] = (string)events[i + 1];
		return clip;
	}

	static void Match()
	{
		Camera();
		string[] shots = { "Cover", "Leg", "Helicopter" };
		string[] fields = { "Attacking", "Defensive" };

		GameObject batsmanParent = Obj("BatsmanParent", 0, 1, 8);
		GameObject batsmanObject = Image("Batsman", "Batsman", 0, 0, batsmanParent);
		batsmanObject.AddComponent<AudioSource>();
		Clips(batsmanObject, "Idle",
			Clip("RightShot", "Cover", 0.5f, 0f, "CheckHit"),
			Clip("LeftShot", "Leg", 0.5f, 0f, "CheckHit"),
			Clip("UpShot", "Helicopter", 0.5f, 0f, "CheckHit"));
		batsmanObject.AddComponent<BatsmanShotSettings>();
		TeamChanger kit = batsmanObject.AddComponent<TeamChanger>();
		kit.OriginalTextures = new[] { new Texture2D { name = "Shirt" }, new Texture2D { name = "Pads" } };
		BatsmanControl batsman = batsmanObject.AddComponent<BatsmanControl>();
		batsman.shotTypes = Obj("ShotPaths");
		batsman.CatchShottypes = Obj("CatchPaths");
		for (int s = 0; s < shots.Length; s++)
		{
			// (s - 1) * 30 gives x -30, 0 and 30 for Cover, Leg and Helicopter. A Run goes half as
			// wide to depth 40, a Four goes along the ground to 90, and a Six goes 20 high to 120.
			float x = (s - 1) * 30;
			ShotPath(batsman.shotTypes, shots[s] + "Run", x * 0.5f, 0, 40);
			ShotPath(batsman.shotTypes, shots[s] + "Four", x, 0, 90);
			ShotPath(batsman.shotTypes, shots[s] + "Six", x, 20, 120);
			// Catch path names end in the FieldSettings names, such as "CoverCatchAttacking". Each
			// ends exactly where that field's fielder stands: (0, 10, 60) for Attacking and (0,
			// 12, 80) for Defensive.
			for (int f = 0; f < fields.Length; f++) ShotPath(batsman.CatchShottypes, shots[s] + "Catch" + fields[f], 0, 10 + 2 * f, 60 + 20 * f);
		}
		for (int f = 0; f < fields.Length; f++)
			Clips(Obj("Fielder " + fields[f], 0, 10 + 2 * f, 60 + 20 * f), "Idle").gameObject.AddComponent<FielderControl>();

		GameObject ballObject = Image("Ball", "Ball", Release.x, Release.y);
		// Image places the ball at z 0, so the full release point is set afterwards to add depth
		// 250. The "Ball" tag and the Collider2D are what LBWCheck's area test looks for.
		ballObject.transform.position = Release;
		ballObject.tag = "Ball";
		ballObject.AddComponent<Collider2D>();
		ballObject.AddComponent<AudioSource>();
		Ball ball = ballObject.AddComponent<Ball>();
		ball.Ballsize = 10;
		ball.FastBowlPaths = Obj("FastBowlPaths");
		ball.SpinBowlPaths = Obj("SpinBowlPaths");
		BowlPaths(ball.FastBowlPaths, "");
		BowlPaths(ball.SpinBowlPaths, "Spin");
		ball.BallBounce = Image("BallBounce", "BallBounce");

		GameObject changer = Obj("Bowlers", 0, 6, 250);
		BowlerControl fast = Obj("Fast Bowler", -1, 0, 0, changer).AddComponent<BowlerControl>();
		fast.BowlerType = BowlerControl.Type.Fast;
		fast.Speed = 100;
		BowlerControl spin = Obj("Spin Bowler", 1, 0, 0, changer).AddComponent<BowlerControl>();
		spin.BowlerType = BowlerControl.Type.Spin;
		spin.Speed = 70;
		// BowlerChanger cycles through this array modulo its length, so the fast and spin bowlers
		// alternate each over.
		changer.AddComponent<BowlerChanger>().Bowlers = new[] { fast, spin };

		GameObject umpire = Image("Umpire", "Umpire", 3, 2);
		Clips(umpire, "Stand", new[] { "Out", "NotOut", "NoBall", "WideBall", "Four", "Six" }
			.Select(t => Clip(t, "", 1.2f, 1f, "BowlerReady", 1.2f, "setIdleFlag")).ToArray());
		umpire.AddComponent<UmpireControl>();

		GameObject stumps = Image("Stumps", "Stumps", 0, 1);
		stumps.AddComponent<AudioSource>();
		Clips(stumps, "StumpIdle", Clip("Bowled", "", 1f, 0.5f, "BowlerAppeal"));
		StumpControl st = stumps.AddComponent<StumpControl>();
		// These corners box x -0.5 to 0.5 and y 0 to 2. A middle ball ending at (0, 1) falls
		// inside the box, while an off ball ending at x -2 does not.
		st.Top = Obj("Top", -0.5f, 2, 8).transform;
		st.Bottom = Obj("Bottom", 0.5f, 0, 8).transform;
		st.ZdepthMin = 7;
		st.ZdepthMax = 12.5f;

		LBWCheck pads = Obj("Pads", 0, -1.5f, 8).AddComponent<LBWCheck>();
		// LBWCheck passes these as OverlapArea corners: x -3 to 3 and y -1 to -2. LB balls ending
		// at y -1.5 with x -1, 0 or 1 fall inside.
		pads.Top = Obj("Pads Top", -3, -1, 8).transform;
		pads.Bottom = Obj("Pads Bottom", 3, -2, 8).transform;
		pads.ZdepthMin = 7;
		pads.ZdepthMax = 12.5f;

		Obj("FieldSettings").AddComponent<FieldSettings>();
		Obj("Crowd").AddComponent<CrowdControl>();
		ScoreKeeper score = Obj("ScoreKeeper").AddComponent<ScoreKeeper>();
		// The score, overs and target texts go to the ScoreKeeper; its label text also carries a
		// ScoreLabel script.
		score.ScoreText = Text("Score", -6, 6);
		score.OversText = Text("Overs", -6, 5);
		score.TargetText = Text("Target", 6, 6);
		score.ScoreLabel = Text("ScoreLabel", 0, 4).gameObject.AddComponent<ScoreLabel>();

		string[][] shotButtons = { new[] { "Right Shot Button", "RightPress" }, new[] { "Up Shot Button", "UpPress" }, new[] { "Left Shot Button", "LeftPress" } };
		for (int i = 0; i < 3; i++)
		{
			// The buttons sit at x 6, 0 and -6 and target the batsman, so RightPress, UpPress and
			// LeftPress reach the batsman's scripts.
			ShotButtonScript b = Clickable(shotButtons[i][0], 6 - 6 * i, -6, null).AddComponent<ShotButtonScript>();
			b.Action = shotButtons[i][1];
			b.target = batsmanObject;
			b.UpButton = Sprite(shotButtons[i][0] + " Up");
			b.DownButton = Sprite(shotButtons[i][0] + " Down");
		}
		GameObject power = Clickable("PowerShotButton", -32.1f, -11.0596f, null);
		power.AddComponent<PowerButton>().BalanceText = Text("PowerShotBalance", 0, 0, "", power);

		// Counter123 reads the TextMesh on its own object, so both have to be on this object.
		Text("321Counter", -4.5f, 8.31f, "", null).gameObject.AddComponent<Counter123>();
		// The tutorial screens sit at x 150. Their Next and Done buttons have no target, so
		// ShowTutorial2 and HideTutorial go to the MatchManager.
		GameObject tutorial = Obj("TutorialScreen", 150, 0, 1);
		tutorial.AddComponent<TempPause>();
		Btn("Tutorial Next Button", "ShowTutorial2", 0, -4, tutorial);
		Btn("Tutorial Done Button", "HideTutorial", 0, -4, Obj("TutorialScreen2", 150, 0, 1));

		// The on-screen button and the Resume button both send PauseResume to the MatchManager,
		// which toggles pause.
		Btn("Pause Button", "PauseResume", 8, 6);
		GameObject pause = Obj("PauseScreen", 0, 100);
		pause.AddComponent<PauseScreen>();
		Btn("Resume Button", "PauseResume", 0, 2, pause);
		Btn("Store Button", "StoreMenu", 0, 0, pause);
		Btn("More Games Button", "MoreGames", 0, -2, pause);
		Btn("Home Button", "LoadIntroScreen", 0, -4, pause);
	}

	// The store, loaded on top of the current scene, with its survey form.
	static void Store()
	{
		// The store sits at z -5, between the camera at -10 and scene objects at 0.
		GameObject storeObject = Obj("Store", 0, 0, -5);
		StoreControl store = storeObject.AddComponent<StoreControl>();
		GameObject old = Obj("Store Panel", 0, 0, 0, storeObject);
		store.oldObjectsPanel = old;
		// The Like, Video and Survey buttons target the store object, so Buy20, Buy50 and Buy100
		// reach StoreControl; Close has no target and goes to the MatchManager.
		store.BuyButton = Btn("Like Button", "Buy20", -4, 0, old, storeObject);
		store.GreyButton = Image("Liked Button", "Liked Button", -4, 0, old);
		// The greyed button overlaps the Like button and starts hidden.
		store.GreyButton.SetActive(false);
		Btn("Video Button", "Buy50", 0, 0, old, storeObject);
		store.surveyButton = Btn("Survey Button", "Buy100", 4, 0, old, storeObject);
		Btn("Close Button", "CloseStoreMenu", 6, 4, old);

		GameObject form = Obj("Survey Form", 0, 0, 0, storeObject);
		store.surveyForm = form;
		SurveyScript survey = form.AddComponent<SurveyScript>();
		survey.oldObjectPanel = old;
		survey.thisPanel = form;
		survey.surveyButton = store.surveyButton;
		survey.introSectionPanel = Obj("Survey Intro", 0, 0, 0, form);
		survey.totalQuestionText = UIText("Total Questions Text", survey.introSectionPanel);
		survey.parentQuestionPanel = Obj("Question Panel", 0, 0, 0, form);
		survey.questionText = UIText("Question Text", survey.parentQuestionPanel);
		// The four sections hold 5, 4, 3 and 3 options, each option placed at y -o within its
		// section.
		int[] counts = { 5, 4, 3, 3 };
		GameObject[] sections = new GameObject[4];
		for (int q = 0; q < 4; q++)
		{
			sections[q] = Obj("Section" + (q + 1), 0, 0, 0, survey.parentQuestionPanel);
			for (int o = 1; o <= counts[q]; o++)
			{
				GameObject toggle = Obj("Q" + (q + 1) + " Option " + o, 0, -o, 0, sections[q]);
				toggle.AddComponent<Toggle>();
				UIText("Q" + (q + 1) + " Option " + o + " Label", toggle);
			}
		}
		survey.section1Panel = sections[0];
		survey.section2Panel = sections[1];
		survey.section3Panel = sections[2];
		survey.section4Panel = sections[3];
		// The form's toggles and labels fill SurveyScript's fields qNToggleM and qNToggleTextM.
		foreach (System.Reflection.FieldInfo f in typeof(SurveyScript).GetFields())
		{
			// The match is made on the public fields' names. For example, q2Toggle3 maps to
			// Section2/"Q2 Option 3" and takes its Toggle, while q2ToggleText3 takes the Text on
			// "Q2 Option 3 Label". Every matching field must name an existing section and option,
			// or a FindChild step returns nothing.
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(f.Name, "^q(\\d)Toggle(Text)?(\\d)$");
			if (!m.Success) continue;
			GameObject toggle = survey.transform.FindChild("Question Panel").FindChild("Section" + m.Groups[1].Value).FindChild("Q" + m.Groups[1].Value + " Option " + m.Groups[3].Value).gameObject;
			f.SetValue(survey, m.Groups[2].Success ? (object)toggle.transform.FindChild(toggle.name + " Label").GetComponent<Text>() : toggle.GetComponent<Toggle>());
		}
		// Next and Done share one position and both target the form's SurveyScript; Done starts
		// hidden below, so only one shows at a time.
		survey.nextButton = Btn("Survey Next Button", "nextQuestion", 4, -6, form, form);
		survey.doneButton = Btn("Survey Done Button", "surveyDone", 4, -6, form, form);
		// Close goes to StoreControl on the store object, not to the survey.
		Btn("Survey Close Button", "closeSurvey", 6, 4, form, storeObject);
		survey.multipleSelectList = new List<string>();
		// The whole form and its question panels start hidden; only the store panel shows when the
		// scene opens.
		survey.parentQuestionPanel.SetActive(false);
		foreach (GameObject section in sections) section.SetActive(false);
		survey.doneButton.SetActive(false);
		form.SetActive(false);
	}

	static Text UIText(string name, GameObject parent)
	{
		// A UI Text with no contents, placed at its parent's origin.
		return Obj(name, 0, 0, 0, parent).AddComponent<Text>();
	}
}
