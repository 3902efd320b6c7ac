using UnityEngine;

/// <summary>
/// A region's stack of up to eight dice, one die sprite of m_Dices shown per die.
/// </summary>
public class Dice : MonoBehaviour {
	public GameObject[] m_Dices;
	int m_DiceCount;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public int GetDiceListSize()
	{
		return m_DiceCount;
	}

	public void ChangeDiceColor(int colorIndex)
	{
		for (int i = 0; i < m_Dices.Length; i++)
		{
			m_Dices[i].GetComponent<SpriteRenderer>().color = GameManager.m_DefaultColor[colorIndex];
		}
	}

	/// <summary>
	/// Shows one more die; a full stack takes no more.
	/// </summary>
	public void AddDice()
	{
		if (m_DiceCount < m_Dices.Length)
		{
			m_Dices[m_DiceCount].SetActive(true);
			m_DiceCount++;
		}
	}

	public void AddMultipleDice(int count)
	{
		for (int i = 0; i < count; i++)
		{
			AddDice();
		}
	}

	public void RemoveDice()
	{
		if (m_DiceCount > 0)
		{
			m_DiceCount--;
			m_Dices[m_DiceCount].SetActive(false);
		}
	}

	public void RemoveAllDice()
	{
		while (m_DiceCount > 0)
		{
			RemoveDice();
		}
	}

	/// <summary>
	/// Rolls each die of the stack, 1 to 6.
	/// </summary>
	public int[] GetDiceListValues()
	{
		int[] values = new int[m_DiceCount];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = Random.Range(1, 7);
		}
		return values;
	}
}
