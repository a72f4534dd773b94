/*
 * Plays the game through xUnit tests: each test loads a level by name, steps the engine with
 * chosen keys held, and asserts on components found among the active objects, on the loaded
 * level's name, on the lives text and on static events. Load, Run, Press and One form the common
 * path that every test starts from. Handlers added to static events are removed before the
 * asserts, Console.Error is put back after it is captured, and tests that need predictable streets
 * replace the block library first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, each loading its level through the example's builders and running frames of
/// 0.02 s with keys held. The engine is one static world, so the tests of this class run in turn.
/// </summary>
public class GameTests
{
	static void Load(string level)
	{
		Levels.Register();
		Application.LoadLevel(level);
		// Every test's first look at the level comes after these two frames have run.
		Run(2);
	}

	/// <summary>
	/// Each frame gets the same keys, so they stay held for the whole span; with no keys the frames
	/// run with nothing pressed.
	/// </summary>
	static void Run(int frames, params KeyCode[] keys)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame(keys);
	}

	/// <summary>
	/// One frame with the key, then one without, so two Press calls in a row give two separate
	/// presses rather than one long hold.
	/// </summary>
	static void Press(KeyCode key)
	{
		Run(1, key);
		Run(1);
	}

	/// <summary>
	/// First active component of type T; LINQ's First throws InvalidOperationException when none is
	/// active.
	/// </summary>
	static T One<T>() where T : Component => Engine.Active<T>().First();

	/// <summary>
	/// The tests treat the main camera as the player, so steering, spin, duck and flip are read
	/// from its transform.
	/// </summary>
	static Transform Player => Camera.main.transform;

	/// <summary>
	/// One 'o' per life in these tests: "ooo" before any damage, "oo" after one hit.
	/// </summary>
	static string Lives => One<IconsManager>().text.text;

	static void HitPlayerWith(GameObject obstacle)
	{
		// The copy appears right on the player, and the one frame that follows lets the hit land
		// before the caller asserts.
		UnityEngine.Object.Instantiate(obstacle, Player.position, Quaternion.identity);
		Run(1);
	}

	/// <summary>Streets without obstacles from here on, for tests that run longer than the opening street.</summary>
	static void ClearStreet() => One<StringCreator>().lib = new List<List<string>> { Enumerable.Repeat("..... .....", 5).ToList() };

	/// <summary>
	/// Only obstacles whose direct parent is the block count, in the order Engine.Active returns
	/// them.
	/// </summary>
	static List<GameObject> Obstacles(Transform block) =>
		Engine.Active<DamageScript>().Where(d => d.transform.parent == block).Select(d => d.gameObject).ToList();

	static string Texture(GameObject obstacle) => obstacle.GetComponentInChildren<TextureComposer>().renderer.material.mainTexture.name;

	[Fact]
	public void MenuMovesTheRedHighlightWithoutWrappingAndRunsTheEntry()
	{
		Load("Title");
		MenuEntry[] entries = One<MenuScript>().MenuEntries;
		// Joins the names of every red entry, so an assert on one name also proves that no other
		// entry is red.
		string Red() => string.Join(" ", entries.Where(e => e.MenuGameObject.renderer.material.color == Color.red).Select(e => e.MenuName));
		Press(KeyCode.DownArrow);
		Assert.Equal("Credits", Red());
		// A second DownArrow from Credits leaves Credits red: the highlight stops at the end
		// rather than wrapping.
		Press(KeyCode.DownArrow);
		Assert.Equal("Credits", Red());
		Press(KeyCode.UpArrow);
		Press(KeyCode.UpArrow);
		Assert.Equal("Start", Red());

		// Recording only around the Return press shows that the Start entry enters Playing exactly
		// once.
		List<GameStateManager.GameState> entered = new List<GameStateManager.GameState>();
		Action<GameStateManager.GameState> record = entered.Add;
		GameStateManager.StateEntered += record;
		Press(KeyCode.Return);
		GameStateManager.StateEntered -= record;
		Assert.Equal(new[] { GameStateManager.GameState.Playing }, entered);
		Assert.Equal("Malcom", Application.loadedLevelName);

		// Reloading Title puts the highlight back on Start before the second entry is tried.
		Load("Title");
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Fact]
	public void MenuEntryWithoutObjectLogsAndNothingMoves()
	{
		Load("Title");
		MenuEntry[] entries = One<MenuScript>().MenuEntries;
		// With the first entry's object gone, the test expects an error naming entry 0, the second
		// entry still white and no level change.
		entries[0].MenuGameObject = null;
		StringWriter log = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(log);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Console.SetError(error);
		Assert.Contains("MenuEntries GameObject for entry 0 is null!", log.ToString());
		Assert.Equal(Color.white, entries[1].MenuGameObject.renderer.material.color);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void ClickingCreditsLoadsCredits()
	{
		Load("Title");
		Engine.Click(One<MenuScript>().MenuEntries[1].MenuGameObject);
		Run(1);
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Fact]
	public void EnterStateRaisesLeftThenEnteredAndPlayingRestoresLives()
	{
		Load("Malcom");
		PlayerLife life = One<PlayerLife>();
		life.GetDamage(1);
		Assert.Equal("oo", Lives);
		// The crash test finds that a hit within a few frames of another takes no life while one
		// after 50 frames does, so these 51 frames let the later GetDamage count.
		Run(51);

		List<string> events = new List<string>();
		Action<GameStateManager.GameState> left = s => events.Add("left " + s), entered = s => events.Add("entered " + s);
		GameStateManager.StateLeaved += left;
		GameStateManager.StateEntered += entered;
		GameStateManager.Instance.EnterState(GameStateManager.GameState.Pause);
		GameStateManager.Instance.EnterState(GameStateManager.GameState.Playing);
		GameStateManager.StateLeaved -= left;
		GameStateManager.StateEntered -= entered;
		// Skip(1) drops the StateLeaved of whatever state was current before Pause, so the check
		// doesn't depend on its name.
		Assert.Equal(new[] { "entered Pause", "left Pause", "entered Playing" }, events.Skip(1));

		// Entering Playing gave back the full three lives, so one more hit shows "oo" again, not
		// "o".
		life.GetDamage(1);
		Assert.Equal("oo", Lives);
	}

	[Fact]
	public void SteeringStopsAtTheEdgeAndIsMirroredAfterAFlip()
	{
		Load("Malcom");
		float start = Player.position.x;
		Run(5, KeyCode.RightArrow);
		Assert.True(Player.position.x > start);
		Run(40, KeyCode.RightArrow);
		// Forty more frames pin x at 10 to three decimals: steering stops at that edge.
		Assert.Equal(10, Player.position.x, 3);

		Press(KeyCode.UpArrow);
		Run(10);
		// After the flip and ten settling frames, holding RightArrow lowers x, so steering is
		// mirrored.
		Run(5, KeyCode.RightArrow);
		Assert.True(Player.position.x < 10);
	}

	[Fact]
	public void SpinLiftsTurnsLandsAndShieldsOnlyFromDestroyables()
	{
		Load("Malcom");
		BlockSpawner spawner = One<BlockSpawner>();
		Vector3 start = Player.position;
		float yaw = Player.rotation.eulerAngles.y;
		Run(6, KeyCode.Space);
		// Six frames of Space lift z by 0.5; five more keep turning the yaw.
		Assert.Equal(start.z + 0.5f, Player.position.z, 3);
		float turned = Player.rotation.eulerAngles.y;
		Run(5, KeyCode.Space);
		Assert.NotEqual(turned, Player.rotation.eulerAngles.y, 1);

		// While spinning, a Destroyable leaves all three lives but a Big still takes one.
		HitPlayerWith(spawner.destroyable);
		Assert.Equal("ooo", Lives);
		HitPlayerWith(spawner.big);
		Assert.Equal("oo", Lives);

		Run(60);
		Assert.Equal(start, Player.position);
		Assert.Equal(yaw, Player.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void DuckLowersAndWidensTheViewWhileHeld()
	{
		Load("Malcom");
		Vector3 start = Player.position;
		// Twelve frames held lower z by 1 and widen the view to 75; fifteen released frames
		// restore the start position and 60.
		Run(12, KeyCode.DownArrow);
		Assert.Equal(start.z - 1, Player.position.z, 3);
		Assert.Equal(75, Camera.main.fieldOfView, 0);
		Run(15);
		Assert.Equal(start, Player.position);
		Assert.Equal(60, Camera.main.fieldOfView, 0);
	}

	[Fact]
	public void FlipMirrorsZTurnsAroundAndSwapsTheMusic()
	{
		Load("Malcom");
		MusicManager music = One<MusicManager>();
		float z = Player.position.z;
		Press(KeyCode.UpArrow);
		Run(120);
		Assert.Equal(-z, Player.position.z, 3);
		Assert.Equal(180, Player.rotation.eulerAngles.y, 0);
		Assert.Equal(0, music.track1.volume);
		Assert.Equal(music.maxVol, music.track2.volume);
	}

	[Fact]
	public void StreetScrollsUpAndIsRefilledFromTheLibrary()
	{
		Load("Malcom");
		List<Transform> Blocks(string side) => Engine.Active<BlockDestroyer>().Where(b => b.side == side).Select(b => b.transform).ToList();
		PalaceSpawner street = One<PalaceSpawner>();
		foreach (string side in new[] { "s", "r" })
		{
			List<Transform> blocks = Blocks(side);
			// Each side holds InitialSpawnedBlocks + 1 blocks, each 50 below the one before.
			Assert.Equal(street.InitialSpawnedBlocks + 1, blocks.Count);
			for (int i = 1; i < blocks.Count; i++)
				Assert.Equal(blocks[i - 1].position.y - 50, blocks[i].position.y, 3);
		}
		// A single five-row pattern makes the refilled blocks predictable. Worked: side "s" reads
		// the right half, so "-^^^." puts a Low at x -20 and Bigs at -10, 0 and 10 (x = -20 + 10
		// per cell), and row two's "..#.." a Destroyable at x 0, ten above the block; side "r"
		// reads "#...." and "....." and gets one Destroyable.
		One<StringCreator>().lib = new List<List<string>>
		{
			new List<string> { "#.... -^^^.", "..... ..#..", "..... .....", "..... .....", "..... ....." }
		};
		Transform first = Blocks("s")[0], last = Blocks("s")[4];
		float y = first.position.y;
		Run(1);
		Assert.True(first.position.y > y);

		Run(110);
		Assert.DoesNotContain(first, Blocks("s"));
		Transform added = Blocks("s")[4];
		Assert.Equal(last.position.y - 50, added.position.y, 3);
		// All textures placed directly under the added block end in the same character.
		Assert.Single(Engine.Active<TextureComposer>().Where(t => t.transform.parent == added).Select(t => t.renderer.material.mainTexture.name[^1]).Distinct());
		List<GameObject> obstacles = Obstacles(added);
		Assert.Equal(new[] { "Low(Clone)", "Big(Clone)", "Big(Clone)", "Big(Clone)", "Destroyable(Clone)" }, obstacles.Select(o => o.name));
		// A run of "^^^" is textured 1, 2, 3 from its start, and a lone Low gets 3.
		Assert.Equal(new[] { "Low art 3", "Big art 1", "Big art 2", "Big art 3" }, obstacles.Take(4).Select(Texture));
		Assert.Equal(new[] { -20f, -10, 0, 10, 0 }, obstacles.Select(o => Mathf.Round(o.transform.position.x)));
		Assert.Equal(added.position.y + 10, obstacles[4].transform.position.y, 3);
		Assert.Equal(new[] { "Destroyable(Clone)" }, Obstacles(Blocks("r")[4]).Select(o => o.name));
	}

	[Fact]
	public void SpeedGrowsAndTheMetersFollowIt()
	{
		Load("Malcom");
		float speed = PlayerData.Instance.CurrentSpeed;
		Assert.Equal(PlayerData.Instance.InitialSpeed, speed, 1);
		Run(50);
		Assert.Equal(speed + One<SpeedIncrementer>().IncrementRate, PlayerData.Instance.CurrentSpeed, 3);
		// After 50 frames the speed has grown by exactly one IncrementRate and the meters read
		// between 80 and 90.
		Assert.InRange(PlayerData.Instance.HighScore, 80, 90);
		Assert.Equal(PlayerData.Instance.HighScore + " mt", One<Meters>().PointsGui.text);
	}

	[Fact]
	public void CrashBurstsFlashesTakesALifeAndTheLastOneEndsTheGame()
	{
		Load("Malcom");
		GameObject low = One<BlockSpawner>().low;
		MeshRenderer flash = One<FlashTrigger>().mr;
		HitPlayerWith(low);
		// A crash bursts into exactly numberofBlocks debris pieces.
		Assert.Equal(low.GetComponent<Exploder>().numberofBlocks, Engine.Active<Debris>().Count);
		Assert.Equal("oo", Lives);
		Run(4);
		Assert.True(flash.enabled);
		Run(1);
		Assert.False(flash.enabled);
		// A hit five frames after the first takes no life; one after 50 more frames does, and a
		// hit with one life left loads GameOver.
		HitPlayerWith(low);
		Assert.Equal("oo", Lives);

		Run(50);
		HitPlayerWith(low);
		Assert.Equal("o", Lives);
		Run(50);
		HitPlayerWith(low);
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void MusicTracksStartTogetherWithOnlyTheFirstAudible()
	{
		Load("Malcom");
		MusicManager music = One<MusicManager>();
		// Both tracks start together, at 0 or at 74.5 s.
		Assert.Contains(music.track1.time, new[] { 0, 74.5f });
		Assert.Equal(music.track1.time, music.track2.time);
		Assert.Equal(music.maxVol, music.track1.volume);
		Assert.Equal(0, music.track2.volume);
		music.muteAllTracks();
		Assert.Equal(0, music.track1.volume + music.track2.volume);
	}

	[Fact]
	public void EffectsChangeTheAmbientBlinkTheSignDropTheDebrisAndSortTheParticles()
	{
		Load("Malcom");
		// Empty streets keep the 500 frames below free of crashes.
		ClearStreet();
		List<Color> colors = One<AmbientLightVomit>().colors;
		Assert.Contains(RenderSettings.ambientLight, colors);
		// Clearing the ambient light shows when the effect next sets it: 1 + 14 + 2 + 50 + 432 =
		// 499 frames leave it at default, and frame 500, 10 s at 0.02 s, picks a listed color.
		RenderSettings.ambientLight = default;
		MeshRenderer sign = UnityEngine.Object.Instantiate(One<PalaceSpawner>().InsegnaPrefab).transform.Find("insegna").GetComponent<MeshRenderer>();
		GameObject debris = One<BlockSpawner>().low.GetComponent<Exploder>().pieces;
		GameObject piece = UnityEngine.Object.Instantiate(debris, new Vector3(0, 0, 0), Quaternion.identity);
		Run(1);
		// The sign is still off after 15 frames and back on by frame 17.
		Assert.False(sign.enabled);
		Run(14);
		Assert.False(sign.enabled);
		Run(2);
		Assert.True(sign.enabled);
		Assert.True(piece.transform.position.y < 0);
		Run(50);
		Assert.False(piece.activeInHierarchy);

		Renderer particles = One<ParticleSort>().renderer;
		Assert.Equal("Default", particles.sortingLayerName);
		Assert.Equal(2, particles.sortingOrder);
		Run(432);
		Assert.Equal(default, RenderSettings.ambientLight);
		Run(1);
		Assert.Contains(RenderSettings.ambientLight, colors);
	}

	[Fact]
	public void TitleTweensItsScaleAndScreenshakePutsTheObjectBack()
	{
		Load("Title");
		Transform title = One<TweenScale>().transform;
		Run(25);
		// Rounded, the title reaches double x and y at 25 frames and is back at its start scale 25
		// frames later.
		Assert.Equal(new Vector3(2, 2, 1), Rounded(title.localScale));
		Run(25);
		Assert.Equal(new Vector3(1, 1, 1), Rounded(title.localScale));

		Load("Credits");
		Transform text = One<SimpleController>().transform;
		Vector3 start = text.position;
		text.gameObject.AddComponent<screenshake>().shake();
		Run(1);
		Assert.NotEqual(start, text.position);
		// After 42 frames the shaken text is back where it started.
		Run(41);
		Assert.Equal(start, text.position);
	}

	/// <summary>
	/// Each component rounds to one decimal, e.g. 1.96 → 19.6 → 20 → 2.
	/// </summary>
	static Vector3 Rounded(Vector3 v) => new Vector3(Mathf.Round(v.x * 10) / 10, Mathf.Round(v.y * 10) / 10, Mathf.Round(v.z * 10) / 10);

	[Fact]
	public void SimpleControllerMovesAFifthPerFramePerArrow()
	{
		Load("Credits");
		Transform text = One<SimpleController>().transform;
		Run(5, KeyCode.RightArrow, KeyCode.UpArrow);
		// Five frames with both arrows give (1, 1, 0): 0.2 per frame per axis.
		Assert.Equal(new Vector3(1, 1, 0), Rounded(text.position));
	}

	[Fact]
	public void SpeedUpBlockRaisesSpeedUpWhenAColliderEnters()
	{
		Load("Malcom");
		int raised = 0;
		Action count = () => raised++;
		SpeedUpBlock.speedUp += count;
		GameObject block = new GameObject("SpeedUp");
		block.AddComponent<Collider>();
		block.AddComponent<SpeedUpBlock>();
		block.transform.position = Player.position;
		// Two frames with the new collider at the player raise speedUp exactly once.
		Run(2);
		SpeedUpBlock.speedUp -= count;
		Assert.Equal(1, raised);
	}

	[Fact]
	public void BlockSpawnerTexturesRunsAtTheEdgesAndRejectsUnknownCells()
	{
		Load("Malcom");
		BlockSpawner spawner = One<BlockSpawner>();
		string Textures(string row)
		{
			GameObject parent = new GameObject("Row");
			spawner.SpawnBlock(row, 0, parent);
			return string.Join(" ", Obstacles(parent.transform).Select(o => Texture(o)[^1]));
		}
		// Worked: "^^.##" gives a two-cell run 1, 3 per kind, and in "-.^^^" the lone Low gets 3
		// and the run gets 1, 2, 3; an unknown cell like 'x' throws KeyNotFoundException.
		Assert.Equal("1 3 1 3", Textures("^^.##"));
		Assert.Equal("3 1 2 3", Textures("-.^^^"));
		Assert.Throws<KeyNotFoundException>(() => spawner.SpawnBlock("..x..", 0, new GameObject("Row")));
	}

	[Fact]
	public void StringCreatorReadsWholeBlocksBetweenEqualsLines()
	{
		Load("Malcom");
		Assert.All(One<StringCreator>().lib, pattern =>
		{
			// Every pattern holds a non-zero multiple of five rows, each two five-cell halves of
			// '-', '.', '^' and '#' split by one space.
			Assert.True(pattern.Count > 0 && pattern.Count % 5 == 0);
			Assert.All(pattern, row => Assert.Matches(@"^[-.^#]{5} [-.^#]{5}$", row));
		});

		StringCreator creator = new GameObject("Library").AddComponent<StringCreator>();
		// Lines of "=" open each pattern, so this text gives [a, b] and [c], and the trailing
		// empty line is dropped.
		creator.blockLibrary = new TextAsset("=\na\nb\n=\nc\n");
		Run(1);
		Assert.Equal(new[] { new List<string> { "a", "b" }, new List<string> { "c" } }, creator.lib);
		UnityEngine.Object.Destroy(creator.gameObject);

		// Text whose first line is not "=" is expected to throw NullReferenceException on the next
		// frame.
		new GameObject("Library").AddComponent<StringCreator>().blockLibrary = new TextAsset("a\n=");
		Assert.Throws<NullReferenceException>(() => Run(1));
	}
}
