/*
 * Shows the dice a player gets back at turn end. ActivateRestoreDice asks GameManager for the
 * count and shows that many in the current turn's colour, and DeactivateOneRestoreDice hides them
 * one at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRestoreDice : MonoBehaviour {
	public GameObject[] m_Dices;
	/// <summary>
	/// Static, so the last count fetched can be read without a reference to this object.
	/// </summary>
	public static int m_RestoreDice;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ActivateRestoreDice()
	{
		m_RestoreDice = GameObject.Find("GameManager").GetComponent<GameManager>().GetRestoreDicesCount2();

		for (int i = 0; i < m_Dices.Length; i++)
		{
			m_Dices[i].GetComponent<Image>().color = GameManager.m_DefaultColor[GameManager.m_CurrentTurn];

			if (i < m_RestoreDice)
			{
				m_Dices[i].SetActive(true);
			}
			else
			{
				m_Dices[i].SetActive(false);
			}
		}
	}

	public void DeactivateRestoreDice()
	{
		for (int i = 0; i < m_Dices.Length; i++)
		{
			m_Dices[i].SetActive(false);
		}
	}

	public void DeactivateOneRestoreDice()
	{
		// Walks from the end so the last shown die is hidden first and the leading ones stay
		// visible; GetDiceCount then drops by one.
		for (int i = m_Dices.Length - 1; i >= 0; i--)
		{
			if (m_Dices[i].activeSelf)
			{
				m_Dices[i].SetActive(false);
				break;
			}
		}
	}

	public void ChangeDiceColor()
	{
		for (int i = 0; i < m_Dices.Length; i++)
		{
			m_Dices[i].GetComponent<Image>().color = GameManager.m_DefaultColor[GameManager.m_CurrentTurn];
		}
	}

	public int GetDiceCount()
	{
		int count = 0;
		for (int i = 0; i < m_Dices.Length; i++)
		{
			if (m_Dices[i].activeSelf)
			{
				count++;
			}
		}
		return count;
	}
}
