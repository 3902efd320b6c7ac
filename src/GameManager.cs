using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Shapes and deals the map, resolves attacks, hands out reinforcements and plays the computer players.
/// </summary>
public class GameManager : MonoBehaviour {
	public static bool m_IsPlayingGame;
	public static bool m_PlayModeActive;
	public static bool m_IsActiveTurn;
	public static int m_CurrentTurn;
	public static int m_CurrentTurnOrigin = -1;
	public static int m_CurrentTurnTarget;
	public static bool m_TurnSelected;
	public static Color[] m_DefaultColor;
	public static Sprite[] s_DiceTextures;

	public GameObject[] m_MapPieces;
	public GameObject m_AttackerDice;
	public GameObject m_DefenderDice;
	public GameObject m_RestoreDice;
	public GameObject m_SoundManager;
	public Color[] m_Colors;
	public Sprite[] m_DiceSprites;
	public Sprite[] m_NumberSprites;
	public GameObject[] m_AttackerNumbers;
	public GameObject[] m_DefenderNumbers;

	int m_Players;
	int m_AttackSum;
	int m_DefenseSum;
	int m_PanelsFinished;
	float m_TimeBetweenRestoreDice = 0.2f;
	float m_ComputerDelay = 0.5f;

	// Use this for initialization
	void Start () {
		m_Players = PlayerPrefs.GetInt("players", 2);
		m_DefaultColor = m_Colors;
		s_DiceTextures = m_DiceSprites;

		// About one region in five is hidden; a shown region left without a link moves next door.
		for (int i = 0; i < m_MapPieces.Length; i++)
		{
			if (Random.Range(0, 5) == 0)
			{
				m_MapPieces[i].SetActive(false);
			}
		}
		for (int i = 0; i < m_MapPieces.Length; i++)
		{
			if (m_MapPieces[i].activeSelf && !m_MapPieces[i].GetComponent<MapPiece>().VerifyPath())
			{
				m_MapPieces[i].GetComponent<MapPiece>().ActivateRequieredPiece();
			}
		}

		// The shown regions are dealt in random order, one player after the other.
		List<MapPiece> shown = GetPieces(-1);
		for (int i = 0; shown.Count > 0; i++)
		{
			int index = Random.Range(0, shown.Count);
			shown[index].ChangeColorIndex(i % m_Players);
			shown[index].AddMultipleDices(Random.Range(1, 5));
			shown.RemoveAt(index);
		}

		m_CurrentTurn = 0;
		m_CurrentTurnOrigin = -1;
		m_TurnSelected = false;
		m_IsActiveTurn = false;
		m_IsPlayingGame = true;
		m_PlayModeActive = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The shown regions of the given player, or all shown regions for -1.
	/// </summary>
	List<MapPiece> GetPieces(int colorIndex)
	{
		List<MapPiece> pieces = new List<MapPiece>();
		for (int i = 0; i < m_MapPieces.Length; i++)
		{
			MapPiece piece = m_MapPieces[i].GetComponent<MapPiece>();
			if (m_MapPieces[i].activeSelf && (colorIndex == -1 || piece.GetIndexColor() == colorIndex))
			{
				pieces.Add(piece);
			}
		}
		return pieces;
	}

	public bool VerifyNeighbor(int idNeighbor)
	{
		return m_MapPieces[m_CurrentTurnOrigin].GetComponent<MapPiece>().VerifyNeighbor(idNeighbor);
	}

	/// <summary>
	/// Rolls the origin's and the target's stacks and shows them; the panels call VerifyWinner when shown.
	/// </summary>
	public void RealizeAttack()
	{
		m_IsActiveTurn = true;
		MapPiece origin = m_MapPieces[m_CurrentTurnOrigin].GetComponent<MapPiece>();
		MapPiece target = m_MapPieces[m_CurrentTurnTarget].GetComponent<MapPiece>();

		m_AttackSum = ShowDiceValues(m_AttackerDice.GetComponent<UIDice>(), origin, true);
		m_DefenseSum = ShowDiceValues(m_DefenderDice.GetComponent<UIDice>(), target, false);

		m_SoundManager.GetComponent<SoundManager>().PlayAudioClip(0);
		m_SoundManager.GetComponent<SoundManager>().ReduceBGSoundVolume();
	}

	int ShowDiceValues(UIDice panel, MapPiece piece, bool attacker)
	{
		int[] values = piece.GetDiceListValues();
		int sum = 0;
		for (int i = 0; i < values.Length; i++)
		{
			sum += values[i];
		}

		panel.ChangeDiceColor(piece.GetIndexColor());
		panel.ActivateDices(values.Length);
		panel.DeactiveDiceSprite();
		panel.AssignDiceValues(values);
		if (attacker)
		{
			panel.SetText(sum.ToString());
		}
		else
		{
			panel.SetText2(sum.ToString());
		}
		panel.ActiveDiceSprite();
		return sum;
	}

	/// <summary>
	/// Once both panels have shown their roll, the higher attacking sum captures the target with the
	/// attacker's dice less one; the origin keeps one die either way.
	/// </summary>
	public void VerifyWinner(string name)
	{
		m_PanelsFinished++;
		if (m_PanelsFinished < 2)
		{
			return;
		}
		m_PanelsFinished = 0;

		MapPiece origin = m_MapPieces[m_CurrentTurnOrigin].GetComponent<MapPiece>();
		MapPiece target = m_MapPieces[m_CurrentTurnTarget].GetComponent<MapPiece>();
		if (m_AttackSum > m_DefenseSum)
		{
			target.RemoveAllDices();
			target.AddMultipleDices(origin.m_Dice.GetComponent<Dice>().GetDiceListSize() - 1);
			target.ChangeColorIndex(origin.GetIndexColor());
		}
		origin.RemoveAllDices();
		origin.AddMultipleDices(1);

		origin.SetInactiveColor();
		target.SetInactiveColor();
		m_CurrentTurnOrigin = -1;
		m_TurnSelected = false;
		m_IsActiveTurn = false;

		if (GetPieces(m_CurrentTurn).Count == GetPieces(-1).Count)
		{
			m_IsPlayingGame = false;
			Debug.Log("Player " + m_CurrentTurn + " wins");
		}
		else if (m_CurrentTurn != 0)
		{
			Invoke("PlayComputer", m_ComputerDelay);
		}
	}

	public void ConvertTextToImage(string text)
	{
		ShowDigits(text, m_AttackerNumbers);
	}

	public void ConvertTextToImage2(string text)
	{
		ShowDigits(text, m_DefenderNumbers);
	}

	/// <summary>
	/// One digit sprite an image; the images past the text's length are hidden.
	/// </summary>
	void ShowDigits(string text, GameObject[] images)
	{
		for (int i = 0; i < images.Length; i++)
		{
			images[i].SetActive(i < text.Length);
			if (i < text.Length)
			{
				images[i].GetComponent<Image>().sprite = m_NumberSprites[text[i] - '0'];
			}
		}
	}

	/// <summary>
	/// The size of the current player's largest group of connected shown regions.
	/// </summary>
	public int GetRestoreDicesCount2()
	{
		for (int i = 0; i < m_MapPieces.Length; i++)
		{
			m_MapPieces[i].GetComponent<MapPiece>().m_IsConnectedCalculatedTmp = false;
		}

		int count = 0;
		foreach (MapPiece piece in GetPieces(m_CurrentTurn))
		{
			count = Mathf.Max(count, piece.CalculateConections3(m_CurrentTurn));
		}
		return count;
	}

	/// <summary>
	/// The End turn button: acts only on player 0's turn while no attack is being resolved.
	/// </summary>
	public void EndTurn()
	{
		if (m_IsPlayingGame && m_CurrentTurn == 0 && !m_IsActiveTurn)
		{
			FinishTurn();
		}
	}

	/// <summary>
	/// Clears the selection and hands the reinforcement out one die at a time, each to a random own
	/// region with room; a die with no room left is lost. Then the next player plays.
	/// </summary>
	void FinishTurn()
	{
		m_IsActiveTurn = true;
		for (int i = 0; i < m_MapPieces.Length; i++)
		{
			m_MapPieces[i].GetComponent<MapPiece>().DeactivePieceWithEndTurn();
		}
		m_RestoreDice.GetComponent<UIRestoreDice>().ActivateRestoreDice();

		// One entry for each free place in the player's stacks.
		List<MapPiece> room = new List<MapPiece>();
		foreach (MapPiece piece in GetPieces(m_CurrentTurn))
		{
			Dice dice = piece.m_Dice.GetComponent<Dice>();
			for (int i = dice.GetDiceListSize(); i < dice.m_Dices.Length; i++)
			{
				room.Add(piece);
			}
		}

		float time = 0;
		for (int i = 0; i < UIRestoreDice.m_RestoreDice && room.Count > 0; i++)
		{
			int index = Random.Range(0, room.Count);
			time += m_TimeBetweenRestoreDice;
			room[index].AddDicesInvoke(time);
			room.RemoveAt(index);
			Invoke("DeactivateOneRestoreDice", time);
		}
		Invoke("NextTurn", time + m_TimeBetweenRestoreDice);
	}

	void DeactivateOneRestoreDice()
	{
		m_RestoreDice.GetComponent<UIRestoreDice>().DeactivateOneRestoreDice();
	}

	/// <summary>
	/// Passes the turn to the next player who still owns a region.
	/// </summary>
	void NextTurn()
	{
		m_RestoreDice.GetComponent<UIRestoreDice>().DeactivateRestoreDice();
		do
		{
			m_CurrentTurn = (m_CurrentTurn + 1) % m_Players;
		}
		while (GetPieces(m_CurrentTurn).Count == 0);

		m_IsActiveTurn = false;
		if (m_CurrentTurn != 0)
		{
			Invoke("PlayComputer", m_ComputerDelay);
		}
	}

	/// <summary>
	/// A computer player's move: the attack with the best ratio of at least 1 from a region with
	/// more than one die, or the end of its turn when there is none.
	/// </summary>
	void PlayComputer()
	{
		for (int i = 0; i < m_MapPieces.Length; i++)
		{
			m_MapPieces[i].GetComponent<MapPiece>().SetProbabilityState();
		}

		float best = 0;
		int bestAttacker = -1;
		int bestDefender = -1;
		foreach (MapPiece piece in GetPieces(m_CurrentTurn))
		{
			float inProb = 0;
			int attacker = 0;
			int defender = piece.LookForNeighbor(ref inProb, ref attacker);

			if (inProb >= 1 && inProb > best
				&& m_MapPieces[attacker].GetComponent<MapPiece>().m_Dice.GetComponent<Dice>().GetDiceListSize() > 1)
			{
				best = inProb;
				bestAttacker = attacker;
				bestDefender = defender;
			}
		}

		if (bestAttacker == -1)
		{
			FinishTurn();
			return;
		}

		m_MapPieces[bestAttacker].GetComponent<MapPiece>().StartAttack();
		m_MapPieces[bestDefender].GetComponent<MapPiece>().StartDeffense();
		m_CurrentTurnOrigin = bestAttacker;
		m_CurrentTurnTarget = bestDefender;
		RealizeAttack();
	}
}
