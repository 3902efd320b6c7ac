using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state and the scripts' statics are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the start runs it: the scenes that example/ builds, its touches and clicks, seeded rolls.
/// </summary>
public class GameTests
{
	internal static MapPiece[] Regions { get { return Host.s_Regions; } }

	internal static void NewGame(int players)
	{
		Random.InitState(7);
		Host.StartMenu();
		Host.Settle();
		Host.Players(players);
		Host.s_Menu.StartGame();
		Host.Settle();
	}

	/// <summary>Every region shown, owned by one player with the same dice.</summary>
	internal static void Board(int owner, int dice)
	{
		for (int i = 0; i < Regions.Length; i++)
		{
			Regions[i].gameObject.SetActive(true);
			Set(i, owner, dice);
		}
	}

	internal static void Set(int position, int owner, int dice)
	{
		Regions[position].ChangeColorIndex(owner);
		Regions[position].RemoveAllDices();
		Regions[position].AddMultipleDices(dice);
	}

	/// <summary>Player 0 holds regions 0, 1 and 2, and 47 apart; player 1 the rest; one die each.</summary>
	internal static void GroupsOfThreeAndOne()
	{
		NewGame(2);
		Board(1, 1);
		foreach (int position in new int[] { 0, 1, 2, 47 })
		{
			Set(position, 0, 1);
		}
	}

	internal static int DiceAt(int position)
	{
		return Regions[position].m_Dice.GetComponent<Dice>().GetDiceListSize();
	}

	static int Total(int owner)
	{
		int total = 0;
		for (int i = 0; i < Regions.Length; i++)
		{
			total += Regions[i].GetIndexColor() == owner ? DiceAt(i) : 0;
		}
		return total;
	}

	static string Sprite(GameObject button)
	{
		return button.GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void MenuStoresTheChoiceAndHighlightsItsButton()
	{
		Host.StartMenu();
		Host.Settle();
		Host.Players(3);
		Host.Players(5);
		Assert.Equal(5, PlayerPrefs.GetInt("players", 2));
		Assert.Equal("button 5 pressed", Sprite(Host.s_Menu.numbers[3]));
		Assert.Equal("button 3", Sprite(Host.s_Menu.numbers[1]));

		Host.StartMenu();
		Host.Settle();
		Assert.Equal("button 5 pressed", Sprite(Host.s_Menu.numbers[3]));
	}

	[Fact]
	public void StartDealsTheShownRegionsAmongThePlayers()
	{
		NewGame(3);
		int[] owned = new int[3];
		int hidden = 0;
		foreach (MapPiece region in Regions)
		{
			if (!region.gameObject.activeSelf)
			{
				hidden++;
				continue;
			}
			owned[region.GetIndexColor()]++;
			Assert.InRange(DiceAt(region.m_ArrayPosition), 1, 4);
			Assert.Equal(Host.Colors[region.GetIndexColor()], region.GetComponent<SpriteRenderer>().color);
			Assert.Equal(Host.Colors[region.GetIndexColor()], region.m_Dice.GetComponent<Dice>().m_Dices[0].GetComponent<SpriteRenderer>().color);
		}
		Assert.InRange(hidden, 1, 20);
		Assert.InRange(owned[0] - owned[2], 0, 1);
		for (int i = 0; i < Host.s_Chips.Length; i++)
		{
			Assert.Equal(Host.Colors[i], Host.s_Chips[i].color);
		}
	}

	[Fact]
	public void TapsSelectAndCancelAnOwnRegionWithMoreThanOneDie()
	{
		NewGame(2);
		Board(1, 1);
		Set(0, 0, 3);
		Set(1, 0, 1);

		Host.Tap(0, 0);
		Assert.Equal(0, GameManager.m_CurrentTurnOrigin);
		Assert.Equal(Color.black, Regions[0].GetComponent<SpriteRenderer>().color);
		Host.Tap(0, 0);
		Assert.Equal(-1, GameManager.m_CurrentTurnOrigin);
		Assert.Equal(Host.Colors[0], Regions[0].GetComponent<SpriteRenderer>().color);
		Host.Tap(1, 0);
		Assert.Equal(-1, GameManager.m_CurrentTurnOrigin);
	}

	[Fact]
	public void AnAttackResolvesByTheSumsThePanelsShow()
	{
		NewGame(2);
		Board(1, 1);
		SoundManager.m_VolumenFactor = 0.5f;
		// 8 dice against 1 always capture; 2 against 8 all but never do.
		int[,] attacks = { { 0, 8, 1, 1 }, { 16, 2, 17, 8 } };
		for (int i = 0; i < 2; i++)
		{
			int origin = attacks[i, 0], target = attacks[i, 2];
			Set(origin, 0, attacks[i, 1]);
			Set(target, 1, attacks[i, 3]);
			Host.Tap(origin % Host.Columns, origin / Host.Columns);
			Host.Tap(target % Host.Columns, target / Host.Columns);
			Host.Settle();

			int[] sums = new int[2];
			for (int panel = 0; panel < 2; panel++)
			{
				int faces = 0;
				foreach (GameObject die in Host.s_Panels[panel].m_Dices)
				{
					faces += die.activeSelf ? int.Parse(Sprite(die).Substring(4)) : 0;
				}
				sums[panel] = int.Parse(Host.s_Panels[panel].m_DicesText.GetComponent<Text>().text);
				Assert.Equal(faces, sums[panel]);
			}
			Assert.Equal("digit " + sums[0].ToString()[0], Sprite(Host.s_GameManager.m_AttackerNumbers[0]));
			Assert.Equal(i == 0, sums[0] > sums[1]);
			Assert.Equal(i == 0 ? 0 : 1, Regions[target].GetIndexColor());
			Assert.Equal(i == 0 ? 7 : 8, DiceAt(target));
			Assert.Equal(1, DiceAt(origin));
			Assert.Equal(-1, GameManager.m_CurrentTurnOrigin);
			Assert.False(GameManager.m_IsActiveTurn);
		}
		SoundManager.m_VolumenFactor = 1;
		// Each attack's clip plays at the factor, not at the factor once more for every play.
		Assert.Equal(0.5f, Host.s_GameManager.m_SoundManager.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void EndOfTurnGivesTheLargestGroupsCountAndPassesTheTurn()
	{
		// Player 1's single dice cannot attack, so only reinforcements change the board.
		GroupsOfThreeAndOne();

		Host.s_GameManager.EndTurn();
		Assert.Equal(3, Host.s_RestoreDice.GetDiceCount());
		// Each die handed out leaves the panel, the last one too, before the next turn clears it.
		Host.Wait(0.7f);
		Assert.Equal(0, Host.s_RestoreDice.GetDiceCount());
		Host.Settle();
		Assert.Equal(7, Total(0));
		Assert.Equal(88, Total(1));
		Assert.Equal(0, Host.s_RestoreDice.GetDiceCount());
		Assert.Equal(0, GameManager.m_CurrentTurn);
	}

	[Fact]
	public void ComputerPlayersAttackAndHandTheTurnBack()
	{
		NewGame(3);
		// Region 1's only enemy is region 0; player 2's single dice cannot attack.
		Board(2, 1);
		Set(0, 0, 1);
		Set(47, 0, 8);
		foreach (int position in new int[] { 2, 8, 9, 10 })
		{
			Set(position, 1, 1);
		}
		Set(1, 1, 8);

		Host.s_GameManager.EndTurn();
		Host.Settle();
		Assert.Equal(1, Regions[0].GetIndexColor());
		Assert.Equal(0, GameManager.m_CurrentTurn);
		Assert.False(GameManager.m_IsActiveTurn);
		Assert.True(GameManager.m_IsPlayingGame);
	}

	[Fact]
	public void PlayStopsWhenOneColourHoldsEveryShownRegion()
	{
		NewGame(2);
		Board(0, 1);
		Regions[40].gameObject.SetActive(false);
		Set(0, 0, 8);
		Set(1, 1, 1);

		Host.Tap(0, 0);
		Host.Tap(1, 0);
		Host.Settle();
		Assert.False(GameManager.m_IsPlayingGame);
		Host.Tap(1, 0);
		Assert.Equal(-1, GameManager.m_CurrentTurnOrigin);
	}

	[Fact]
	public void PinchZoomStaysWithinTwoToFive()
	{
		NewGame(2);
		Host.Pinch(-10);
		Assert.Equal(5, Host.s_Camera.orthographicSize);
		Host.Pinch(4);
		Assert.Equal(3, Host.s_Camera.orthographicSize);
		Host.Pinch(100);
		Assert.Equal(2, Host.s_Camera.orthographicSize);
	}
}
