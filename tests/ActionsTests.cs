/*
 * Builds a level scene through Host, queues game actions, runs frames and checks the board, the
 * gems' positions and the console lines. Level builds the scene and runs one frame so its setup
 * has happened before a test queues anything; Gem places a gem, Gems collects the live gems on the
 * radius-3 level, and Callouts runs frames while capturing output and keeps the text that
 * ScoreCallout prints after "Callout: ".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ActionsTests
{
	[Fact]
	public void TheGameLaysOutTheLevelItsHoleAndGemsThenFlashesStart()
	{
		Scene scene = Level(36);
		Gem[] gems = Gems(scene.board);
		// The level has 37 hexes (1 + 6 + 12 + 18 for radius 3), so 36 gems fill every one but the
		// hole at (2, 0).
		Assert.Equal(36, gems.Length);
		Assert.Equal(CellType.HOLE, scene.board.GetCell(new Hex(2, 0)).type);
		Assert.Null(scene.board.GetGem(new Hex(2, 0)));
		Assert.Equal("Start", Text(scene.board.startFlash));
		Assert.Equal(3, scene.music.melodyToPlay);
	}

	[Fact]
	public void ACreatedGemDropsInOrSlidesInFromItsHex()
	{
		Scene scene = Level();
		new ActionCreateGem(new Hex(0, 1), GemType.BLOOM, 2, true, false).Animate(GemAnimationType.DROP).Queue();
		new ActionCreateGem(new Hex(1, 0), GemType.NORMAL, 3, false, false).SetFromHex(new Hex(0, 0)).Animate(GemAnimationType.SLIDE_IN).Queue();
		Host.Run(1);
		Gem dropped = scene.board.GetGem(new Hex(0, 1)), slid = scene.board.GetGem(new Hex(1, 0));
		Assert.True(dropped.color_id == 2 && dropped.type == GemType.BLOOM && dropped.isBonus && slid.color_id == 3);
		// After one frame the dropped gem is two units above its hex and the slid one sits on its
		// from-hex; comparing ToString texts rounds to two decimals, so float noise does not fail
		// the check.
		Assert.Equal((HexMap.HexToPoint(dropped.hex) + Vector3.up * 2).ToString(), dropped.transform.position.ToString());
		Assert.Equal(HexMap.HexToPoint(new Hex(0, 0)).ToString(), slid.transform.position.ToString());
	}

	[Fact]
	public void ARemovedGemLeavesTheBoardAndTheScene()
	{
		Scene scene = Level();
		Gem gem = Gem(scene, 1, 1);
		new ActionRemoveGem(gem).Queue();
		Host.Run(1);
		Assert.Null(scene.board.GetGem(new Hex(1, 1)));
		// Passes because the stub's == counts a destroyed object as null.
		Assert.True(gem == null);
	}

	[Fact]
	public void APushShovesTheNeighboursOutAndSlidesNewGemsIn()
	{
		Scene scene = Level();
		Gem left = Gem(scene, -1, 0), up = Gem(scene, 0, 1);
		int melody = scene.music.melodyToPlay;
		new ActionPushFrom(new Hex(0, 0), 3, true).Queue();
		Host.Run(1);
		// Pushing from (0, 0) moves the left and upper neighbours one hex further out and leaves
		// (0, 0) empty; new gems fill the hexes they left.
		Assert.Equal(new[] { left, up, null }, new[] { new Hex(-2, 0), new Hex(0, 2), new Hex(0, 0) }.Select(scene.board.GetGem));
		Assert.True(scene.board.GetGem(new Hex(-1, 0)).color_id == 3 && scene.board.GetGem(new Hex(0, 1)).isBonus);
		Assert.Equal(melody + 2, scene.music.melodyToPlay);
	}

	[Fact]
	public void AShoveMovesTheRunOfTouchingGemsUpToTheFirstGap()
	{
		Scene scene = Level();
		Gem[] run = { Gem(scene, -3, 0), Gem(scene, -2, 0), Gem(scene, -1, 0) };
		Gem beyond = Gem(scene, 1, 0);
		// A shove at an empty hex, first in the beat, moves nothing and lets the beat go on.
		new ActionShoveGemAt(new Hex(3, -3), HexDirection.R, false, false).Queue();
		new ActionShoveGemAt(run[0].hex, HexDirection.R, true, false).Queue();
		Host.Run(1);
		// The run of three moves one hex right into the gap at (0, 0); the gem at (1, 0) beyond it
		// stays.
		Assert.Equal(new[] { null, run[0], run[1], run[2], beyond }, new[] { new Hex(-3, 0), new Hex(-2, 0), new Hex(-1, 0), new Hex(0, 0), new Hex(1, 0) }.Select(scene.board.GetGem));
		Assert.All(run, g => Assert.True(g.isCascaded));
	}

	[Fact]
	public void ShovesMeetingFromOppositeSidesCrushBothGems()
	{
		Scene scene = Level();
		Gem a = Gem(scene, -1, 0), b = Gem(scene, 1, 0);
		string output = Host.Output(() =>
		{
			Shove(a, HexDirection.R);
			Shove(b, HexDirection.L);
			Host.Run(1);
		});
		Assert.Contains("CRUSHING", output);
		Assert.Empty(Gems(scene.board));
		Assert.True(a == null && b == null);
	}

	[Fact]
	public void ShovesApartTwoHexesApartOrAlikeCrushNothing()
	{
		Scene scene = Level();
		string output = Host.Output(() =>
		{
			// Back to back, two empty hexes apart, and one behind the other in the same direction.
			Shove(Gem(scene, -1, 1), HexDirection.L);
			Shove(Gem(scene, 1, 1), HexDirection.R);
			Shove(Gem(scene, -2, -1), HexDirection.R);
			Shove(Gem(scene, 1, -1), HexDirection.L);
			Shove(Gem(scene, 2, -3), HexDirection.R);
			Shove(Gem(scene, 1, -3), HexDirection.R);
			Host.Run(1);
		});
		Assert.DoesNotContain("CRUSHING", output);
		Assert.Equal(6, Gems(scene.board).Length);
		// For the pair two hexes apart, (-1, -1) and (0, -1) end up holding gems without a crush;
		// the leading gem of the same-direction pair reaches (3, -3).
		Assert.True(scene.board.GetGem(new Hex(-1, -1)) && scene.board.GetGem(new Hex(0, -1)) && scene.board.GetGem(new Hex(3, -3)));
	}

	[Fact]
	public void AddScoreAddsPointsTimesMultiplierAndShowsThemAtTheGem()
	{
		Scene scene = Level();
		Gem gem = Gem(scene, 1, 1);
		scene.scores.AddScore("CrushedGem", gem, 3);
		// CrushedGem is worth 20; times the multiplier 3 that gives 60.
		Assert.Equal(60, scene.scores.score);
		Assert.Equal("60", Callouts(60));
		GameObject callout = ObjectPool.instance.GetObjectForType("ScoreCallout", true);
		// The callout is placed 0.2 above the gem's hex point.
		Assert.Equal((HexMap.HexToPoint(gem.hex) + Vector3.up * .2f).ToString(), callout.transform.position.ToString());
	}

	[Fact]
	public void TheNamedCalloutsAreShown()
	{
		Level();
		new ActionPlayCallout(new CascadeCallout(3), 1).Queue();
		new ActionPlayCallout(new BonusCallout(), 1).Queue();
		new ActionPlayCallout(new PlayCallout(BoardAction.TRICK_SHOT), 1).Queue();
		Assert.Equal("Cascade x3,Bonus Clear,Trick Shot", Callouts(1));
	}

	[Fact]
	public void AnActionForALaterOrDelayedBeatRunsOnThatBeat()
	{
		Level();
		new ActionPlayCallout(new PlayCallout("next"), 1).Beat(BeatPosition.NEXT).Queue();
		new ActionPlayCallout(new PlayCallout("later"), 1).Beat(BeatPosition.LATER).Queue();
		GameAction delayed = new ActionPlayCallout(new PlayCallout("delayed"), 1);
		delayed.QueueDelay(3);
		delayed.Queue();
		// Each Callouts(1) runs one frame: nothing shows in the first, then the NEXT, LATER and
		// three-delay callouts show in frames two, three and four.
		Assert.Equal(new[] { "", "next", "later", "delayed" }, Enumerable.Range(0, 4).Select(i => Callouts(1)).ToArray());
	}

	static Scene Level(int gemCount = 0)
	{
		Scene scene = Host.Build(gemCount);
		Host.Run(1);
		return scene;
	}

	static Gem Gem(Scene scene, int u, int v)
	{
		return scene.board.CreateGem(u, v, 0, GemType.NORMAL, false, false);
	}

	// The gems on the level's hexes, radius 3 around (0, 0).
	static Gem[] Gems(Board board)
	{
		return (from u in Enumerable.Range(-3, 7) from v in Enumerable.Range(-3, 7) where System.Math.Abs(u + v) <= 3 select board.GetGem(new Hex(u, v))).Where(g => g).ToArray();
	}

	// The callouts shown while the frames ran.
	static string Callouts(int frames)
	{
		// Substring(9) drops the "Callout: " prefix; Trim removes a trailing \r left by splitting
		// on \n.
		return string.Join(",", Host.Output(() => Host.Run(frames)).Split('\n').Where(l => l.StartsWith("Callout: ")).Select(l => l.Substring(9).Trim()));
	}

	static void Shove(Gem gem, HexDirection direction)
	{
		new ActionShoveGemAt(gem.hex, direction, false, false).Queue();
	}

	static string Text(GameObject go)
	{
		return ((TextMesh)go.GetComponent(typeof(TextMesh))).text;
	}
}
