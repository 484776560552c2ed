/*
 * Tests the hex board by building a scene with Host.Build, stepping the engine with Host.Run and
 * checking gem hexes, scores and printed callouts. The helpers at the end support every test. Put
 * places gems directly, and Empty gives a board with no dropped gems. Gems reads back the children
 * of the board transform that carry a Gem, and Forms reduces a bloom to its form flags and score.
 * Each test builds its own scene, so none depends on state left by another.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
	[Fact]
	public void DroppedGemsFillThePlayableHexesUntilNoneIsEmpty()
	{
		// Forty gems are requested but only 36 distinct hexes are expected, so dropping stops once
		// the playable hexes are full. The Hex.Null check on randomEmptyHex confirms that no hex
		// is left empty.
		Scene scene = Host.Build(40);
		Host.Run(1);
		Hex[] hexes = Gems(scene.board).Select(g => g.hex).ToArray();
		Assert.Equal(36, hexes.Distinct().Count());
		Assert.Equal(Hex.Null, scene.board.randomEmptyHex);
		// Emptying one hex twice and filling it once must leave no empty hexes, so a repeated
		// EmptyHex on the same hex is not counted twice.
		scene.board.bounds.EmptyHex(hexes[0]);
		scene.board.bounds.EmptyHex(hexes[0]);
		scene.board.bounds.FillHex(hexes[0]);
		Assert.False(scene.board.bounds.hasEmptyHexes);

		// Removing the gem at hexes[5] frees exactly one hex, so the queued drop of color 7 can
		// only land there once the next frame runs both actions.
		new ActionRemoveGem(scene.board.GetGem(hexes[5]), true).Queue();
		new ActionDropNewGem(7, GemType.NORMAL, false, false).Queue();
		Host.Run(1);
		Assert.Equal(7, scene.board.GetGem(hexes[5]).color_id);
	}

	[Fact]
	public void IslandsAndPerimetersGroupTheTouchingGems()
	{
		Board board = Empty().board;
		Gem[] seeds = { Put(board, -1, 0, 1, true), Put(board, 1, 0, 1, true), Put(board, 0, 0, 1, true), Put(board, 0, 1, 2, true), Put(board, -3, 0, 1, true) };
		Put(board, -2, 0, 1);
		Put(board, 1, 1, -1);
		Put(board, 1, 2, 1);
		BoardLogic logic = (BoardLogic)board.GetComponent(typeof(BoardLogic));

		// Seven of the eight gems join this island. The chain reaches (-3,0) through the non-seed
		// at (-2,0), and reaches (1,2) through the color -1 gem at (1,1). The color-2 seed at
		// (0,1) is left out even though it touches (0,0).
		Gem[] island = logic.GetIsland(seeds[2]);
		Assert.Equal(7, island.Length);
		Assert.DoesNotContain(seeds[3], island);
		// Seed islands link only seeds. The three color-1 seeds in a row form one group of 3. The
		// seed at (-3,0), cut off by a non-seed, and the color-2 seed each stand alone.
		Assert.Equal(new[] { 1, 1, 3 }, logic.GetSeedIslands(seeds).Cast<Gem[]>().Select(i => i.Length).OrderBy(n => n));

		Hex[] centre = { new Hex(0, 0) }, pair = { new Hex(0, 0), new Hex(1, 0) };
		// The counts around one hex grow 6, 18, 36 as rings of 6, 12 and 18 are added, and a
		// two-hex pair has 8 neighbours. Around returns -1 on any overlap, so these values also
		// prove the perimeter holds no repeats and no area hexes.
		Assert.Equal(new[] { 6, 18, 36, 8 }, new[] { Around(board, centre, 1), Around(board, centre, 2), Around(board, centre, 3), Around(board, pair, 1) });
	}

	[Fact]
	public void ABloomClearsItsSeedsAndShovesItsRingOutward()
	{
		Scene scene = Empty();
		Board board = scene.board;
		Gem seed = Put(board, 1, 0, 1, true);
		seed.isBonus = true;
		Gem caught = Put(board, 2, 0, 2);
		Gem cascaded = Put(board, 0, 0, 2);
		Gem trick = Put(board, 1, 1, 2);
		Gem behind = Put(board, -1, 0, 3);
		cascaded.isCascaded = true;
		trick.isTrickShot = true;

		// After one frame each ring gem has moved one hex straight away from the seed at (1,0).
		// The gem at (-1,0), behind (0,0), is shoved along to (-2,0) rather than overwritten.
		board.ApplyBloom(new SeedGroup(new[] { seed }));
		string output = Host.Output(() => Host.Run(1));
		Assert.Equal(new[] { caught, cascaded, trick, behind }, board.GetGems(new[] { new Hex(3, 0), new Hex(-1, 0), new Hex(1, 2), new Hex(-2, 0) }));
		foreach (string callout in new[] { "Bonus Clear", "Nice Grab", "Cascade", "Trick Shot" }) Assert.Contains("Callout: " + callout, output);
		// The expected score is written as its parts and totals 160. The one gem flagged as
		// cascaded brings cascadeCount to 1.
		Assert.Equal(30 + 100 + 3 * 10, scene.scores.score);
		Assert.Equal(1, board.state.cascadeCount);

		// The second frame clears the three shoved ring gems, leaving only the gem pushed from
		// behind.
		Host.Run(1);
		Assert.Equal(new[] { behind }, Gems(board));
	}

	[Fact]
	public void AnActivatedExplosiveClearsItsRingAndSetsOffTheNextOne()
	{
		Scene scene = Empty();
		Board board = scene.board;
		Gem bomb = Put(board, 0, 0, 1, false, GemType.EXPLODE);
		Put(board, 1, 0, 2);
		Put(board, -1, 0, 1, false, GemType.EXPLODE);
		Put(board, -2, 0, 3);
		Put(board, -3, 0, 3);

		new ActionActivatePowerup(bomb).Queue();
		Assert.Contains("Callout: Detonation", Host.Output(() => Host.Run(1)));
		// Three of the five gems remain after one frame, so the chain reaction takes more than one
		// frame to resolve.
		Assert.Equal(3, Gems(board).Length);
		Host.Run(1);
		// After the second frame only (-3,0) survives; it lies two hexes from the second explosive
		// at (-1,0).
		Assert.Equal(new Hex(-3, 0), Assert.Single(Gems(board)).hex);
		// Four gems are cleared at 15 points each.
		Assert.Equal(4 * 15, scene.scores.score);
	}

	[Fact]
	public void GemsAndCellsSitOnTheirHexesPoints()
	{
		Scene scene = Host.Build(12);
		scene.game.holes = new[] { new Hex(-1, 2) };
		Host.Run(20);
		Gem[] gems = Gems(scene.board);
		// Twelve distinct positions mean no two gems share a point after 20 frames.
		Assert.Equal(12, gems.Select(g => g.transform.position).Distinct().Count());
		foreach (Gem gem in gems) Assert.Equal(HexMap.HexToPoint(gem.hex), gem.transform.position);
		// A hole still has a cell object, and its position is checked against a fixed point rather
		// than through HexToPoint.
		Assert.Equal(new Vector3(0, 0, 1.7320508f), scene.board.GetCell(new Hex(-1, 2)).transform.position);
	}

	[Fact]
	public void AGemPushedFromTwoSidesIsCrushedInPlace()
	{
		Scene scene = Empty();
		Board board = scene.board;
		Gem[] seeds = { Put(board, 0, 0, 1, true), Put(board, 1, 0, 1, true) };
		// The gems at (0,1) and (1,-1) each touch both seeds, so they are pushed from two sides
		// and crushed in place. The gem at (0,2) touches neither seed and survives.
		Put(board, 0, 1, 2);
		Put(board, 1, -1, 2, false, GemType.EXPLODE);
		Put(board, 0, 2, 3);

		board.ApplyBloom(new SeedGroup(seeds));
		Host.Run(2);
		Assert.Equal(new Hex(0, 2), Assert.Single(Gems(board)).hex);
		// The expected score is written as its parts and totals 95.
		Assert.Equal(2 * 2 * 10 + 2 * 20 + 15, scene.scores.score);
	}

	[Fact]
	public void BloomFormsNeedTheirSeedCountAndShape()
	{
		// The area is (0,0) plus its three surrounding rings, minus (2,0): 1 + 36 - 1 = 36 hexes.
		// Take(n) then depends on the order that GetPerimeterHexes returns.
		Hex[] area = new[] { new Hex(0, 0) }.Concat(Empty().board.GetPerimeterHexes(new[] { new Hex(0, 0) }, 3)).Where(h => h != new Hex(2, 0)).ToArray();
		Hex[] walk = { new Hex(-1, 2), new Hex(0, 1), new Hex(1, 0), new Hex(1, -1), new Hex(1, -2), new Hex(0, -1), new Hex(-1, 0), new Hex(-1, 1), new Hex(-2, 2), new Hex(-3, 2), new Hex(0, 0), new Hex(0, 2) };
		// Forms returns the flags P, H and F followed by the score, so "490" means a seven-hex
		// line scores but sets no form.
		Assert.Equal("P990", Forms(area.Take(7)));
		Assert.Equal("490", Forms(Enumerable.Range(-3, 7).Select(u => new Hex(u, 1))));
		Hex[] centre = { new Hex(-1, 0) };
		Board board = Empty().board;
		// The ring at distance exactly 2 around (-1,0) holds 12 hexes and sets the hyper flag. The
		// 12-hex walk and the first 12 area hexes score the same 1440 with no flag, so shape
		// decides the form, not only the count.
		Assert.Equal("H2440", Forms(board.GetPerimeterHexes(centre, 2).Except(board.GetPerimeterHexes(centre, 1))));
		Assert.Equal("1440", Forms(walk));
		Assert.Equal("1440", Forms(area.Take(12)));
		Assert.Equal("F14000", Forms(area.Take(30)));
	}

	[Fact]
	public void AHoleIsNeverMadePlayable()
	{
		Scene scene = Host.Build(40);
		Host.Run(1);
		BoardBounds bounds = scene.board.bounds;
		Hex cell = new Hex(4, 0);
		scene.board.CreateCell(4, 0, CellType.NORMAL);
		// AddPlayableHex returns false for (2,0), a hex of the board already laid out, and true
		// for the cell just created at (4,0).
		Assert.False(bounds.AddPlayableHex(new Hex(2, 0)));
		Assert.True(bounds.AddPlayableHex(cell));

		// After one frame, removing the gem at (2,0) with true and at (4,0) with false leaves no
		// empty hex reported. Removing the gem at (4,0) with true afterwards makes (4,0) the
		// random empty hex.
		new ActionRemoveGem(Put(scene.board, 2, 0, 1), true).Queue();
		new ActionRemoveGem(Put(scene.board, 4, 0, 1), false).Queue();
		Host.Run(1);
		Assert.Equal(Hex.Null, scene.board.randomEmptyHex);
		new ActionRemoveGem(Put(scene.board, 4, 0, 1), true).Queue();
		Host.Run(1);
		Assert.Equal(cell, scene.board.randomEmptyHex);
	}

	// The level of Host.Build(0), laid out on the first frame.
	static Scene Empty()
	{
		Scene scene = Host.Build(0);
		Host.Run(1);
		return scene;
	}

	/// <summary>
	/// Both trailing CreateGem flags are false. The gem is returned so tests can compare it by
	/// reference after it moves.
	/// </summary>
	static Gem Put(Board board, int u, int v, int color, bool seed = false, GemType type = GemType.NORMAL)
	{
		Gem gem = board.CreateGem(u, v, color, type, false, false);
		gem.isSeed = seed;
		return gem;
	}

	// The hexes around an area, or -1 when one repeats or lies in the area.
	static int Around(Board board, Hex[] area, int thickness)
	{
		Hex[] hexes = board.GetPerimeterHexes(area, thickness);
		// Union drops duplicates, so the count falls short of the sum exactly when a perimeter hex
		// repeats or lies in the area.
		return hexes.Union(area).Count() == hexes.Length + area.Length ? hexes.Length : -1;
	}

	static Gem[] Gems(Board board)
	{
		// Only children carrying a Gem component are kept, so cells and other children are
		// skipped.
		return board.transform.Cast<Transform>().Select(t => t.GetComponent<Gem>()).Where(g => g != null).ToArray();
	}

	// The forms a bloom of these seeds set on board.state, and the score.
	static string Forms(IEnumerable<Hex> seeds)
	{
		// Each call builds its own empty scene, so the score reflects this one bloom alone.
		Scene scene = Empty();
		scene.board.ApplyBloom(new SeedGroup(seeds.Select(h => Put(scene.board, h.u, h.v, 1, true)).ToArray()));
		BoardState state = scene.board.state;
		return (state.perfectBloom ? "P" : "") + (state.hyperBloom ? "H" : "") + (state.finalBloom ? "F" : "") + scene.scores.score;
	}
}
