/*
 * Checks MapPiece and UIRestoreDice rules directly on boards built with the GameTests helpers.
 * Each test starts a seeded game, paints every region, hides some, then calls the rule methods and
 * checks their results.
 */
using UnityEngine;
using Xunit;
using static GameTests;

/// <summary>
/// The rules that the jobs rest on, on boards set up in the game scene.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Deactivating a region only hides it; its owner and dice stay as they were.
	/// </summary>
	static void Hide(params int[] positions)
	{
		foreach (int position in positions)
		{
			Regions[position].gameObject.SetActive(false);
		}
	}

	[Fact]
	public void VerifyPathNeedsTwoShownNeighboursOrOneBesidesTheExcludedPiece()
	{
		// Region 9 has eight neighbours: 0, 1, 2, 8, 10, 16, 17, 18.
		NewGame(2);
		Board(0, 1);
		Hide(1, 2, 8, 10, 16);
		Assert.True(Regions[9].VerifyPath());
		Assert.True(Regions[9].VerifyPath(Regions[0].gameObject));
		// With 0 and 18 left, excluding 0 leaves a single neighbour, so the excluded call fails.
		Hide(17);
		Assert.True(Regions[9].VerifyPath());
		Assert.False(Regions[9].VerifyPath(Regions[0].gameObject));
		Hide(18);
		Assert.False(Regions[9].VerifyPath());
	}

	[Fact]
	public void ActivateRequieredPieceMovesAnIsolatedRegionNextDoor()
	{
		// Corner region 0 has neighbours 1, 8 and 9.
		NewGame(2);
		Board(0, 1);
		Set(0, 1, 1);
		Hide(1, 8);
		Assert.False(Regions[0].VerifyPath());

		Regions[0].ActivateRequieredPiece();
		Assert.False(Regions[0].gameObject.activeSelf);
		Assert.True(Regions[1].gameObject.activeSelf);
		Assert.Equal(1, Regions[1].GetIndexColor());
		Assert.Equal(Host.Colors[1], Regions[1].GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void TheBestRatioChoosesTheAttack()
	{
		NewGame(2);
		Board(0, 1);
		Set(9, 0, 4);
		Set(0, 1, 8);
		Set(10, 1, 2);
		Set(2, 0, 8);
		Set(3, 1, 1);

		int defender = -1;
		// Four dice against region 10's two gives 2, better than four against region 0's eight.
		Assert.Equal(2, Regions[9].CalculateProbability(-1, ref defender));
		Assert.Equal(10, defender);

		float probability = 0;
		int attacker = 0;
		// Across player 0's regions, region 2's eight dice against region 3's single die give 8.
		defender = Regions[9].LookForNeighbor(ref probability, ref attacker);
		Assert.Equal(8, probability);
		Assert.Equal(2, attacker);
		Assert.Equal(3, defender);
	}

	[Fact]
	public void ConnectionCountsAndTheRestorePanelFollowTheLargestGroup()
	{
		GroupsOfThreeAndOne();
		Hide(46);

		Assert.Equal(3, Regions[1].CalculateConections3(0));
		Assert.Equal(0, Regions[40].CalculateConections3(0));
		Assert.Equal(43, Regions[40].CalculateConections2());
		// The second call gives 0 because the first one's visited marks stay set.
		Assert.Equal(0, Regions[40].CalculateConections2());

		// The count clears the flags first, so it holds when asked again.
		Host.s_RestoreDice.ActivateRestoreDice();
		Host.s_RestoreDice.ActivateRestoreDice();
		Assert.Equal(3, UIRestoreDice.m_RestoreDice);
		Assert.Equal(3, Host.s_RestoreDice.GetDiceCount());

		GameManager.m_CurrentTurn = 1;
		Host.s_RestoreDice.ActivateRestoreDice();
		// The panel shows at most 8 dice, though the group counts 43.
		Assert.Equal(43, UIRestoreDice.m_RestoreDice);
		Assert.Equal(8, Host.s_RestoreDice.GetDiceCount());
		GameManager.m_CurrentTurn = 0;
	}

	[Fact]
	public void AFullStackTakesNoMoreAndItsReinforcementIsLost()
	{
		NewGame(2);
		Board(1, 1);
		// Ten dice are capped at eight.
		Set(0, 0, 10);
		Set(1, 0, 7);
		Assert.Equal(8, DiceAt(0));
		Assert.Equal(8, Regions[0].GetDiceListValues().Length);

		Host.s_GameManager.EndTurn();
		Host.Settle();
		// Region 1 fills to eight, and region 0's full stack takes none of its reinforcement.
		Assert.Equal(8, DiceAt(0));
		Assert.Equal(8, DiceAt(1));
	}
}
