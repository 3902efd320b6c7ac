/*
 * Shows a row of dice images for one side of an attack. It sets how many are shown and their
 * colour and assigns face sprites from values. It then reveals the dice one by one on timed Invoke
 * calls and asks GameManager to check the winner.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDice : MonoBehaviour {
	public GameObject[] m_Dices;
	public GameObject m_DicesText;

	int[] m_DicesSprite;
	/// <summary>
	/// Index of the next die to reveal; only VerifyWiinerInvoke resets it to 0.
	/// </summary>
	int m_DicesSpriteIndex;

	bool m_AnimationDicesFinish;

	float m_TimeBetweenActiveDice = 0.1f;

	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeDiceColor(int colorIndex)
	{
		for (int i = 0; i < m_Dices.Length; i++)
		{
			m_Dices[i].GetComponent<Image>().color = GameManager.m_DefaultColor[colorIndex];
		}
	}

	/// <summary>
	/// Shows the first totalDices objects and hides the rest; a count above the array length shows
	/// them all.
	/// </summary>
	public void ActivateDices(int totalDices)
	{
		for (int i = 0; i < m_Dices.Length; i++)
		{
			if (i < totalDices)
			{
				m_Dices[i].SetActive(true);
			}
			else
			{
				m_Dices[i].SetActive(false);
			}
		}
	}
	
	public void StartAnimation()
	{
		for (int i = 0; i < m_Dices.Length; i++)
		{
			if (m_Dices[i].activeSelf)
			{
			}
		}
	}

	public void AnimationActive()
	{
	}
	
	/// <summary>
	/// Counts the active dice to set the length of the reveal, then starts the chain.
	/// </summary>
	public void ActiveDiceSprite()
	{
		int amount = 0;
		for (int i = 0; i < m_Dices.Length; i++)
		{
			if (m_Dices[i].activeSelf)
			{
				amount++;
			}
		}

		m_DicesSprite = new int[amount];
		for (int i = 0; i < m_Dices.Length; i++)
		{
			if (m_Dices[i].activeSelf)
			{
				m_DicesSprite[i] = i;
			}
		}

		Invoke("ActiveDiceSpriteInvoke", m_TimeBetweenActiveDice);
	}

	/// <summary>
	/// This method and ActiveDiceSpriteInvoke2 call each other, each enabling the next image after
	/// m_TimeBetweenActiveDice. With 3 dice, images 0, 1 and 2 appear at 0.1 s steps, and the
	/// winner check follows 0.4 s after the chain runs out. Images are revealed from index 0,
	/// matching how ActivateDices shows the leading ones.
	/// </summary>
	public void ActiveDiceSpriteInvoke()
	{
		if (m_DicesSpriteIndex < m_DicesSprite.Length)
		{
			m_Dices[m_DicesSpriteIndex].GetComponent<Image>().enabled = true;
			m_DicesSpriteIndex++;

			Invoke("ActiveDiceSpriteInvoke2", m_TimeBetweenActiveDice);
		}
		else
		{
			if (!m_AnimationDicesFinish)
			{
				Invoke("VerifyWiinerInvoke", 0.4f);
			}
		}
	}

	public void ActiveDiceSpriteInvoke2()
	{
		if (m_DicesSpriteIndex < m_DicesSprite.Length)
		{
			m_Dices[m_DicesSpriteIndex].GetComponent<Image>().enabled = true;
			m_DicesSpriteIndex++;
			
			Invoke("ActiveDiceSpriteInvoke", m_TimeBetweenActiveDice);
		}
		else
		{
			if (!m_AnimationDicesFinish)
			{
				Invoke("VerifyWiinerInvoke", 0.4f);
			}
		}
	}

	public void VerifyWiinerInvoke()
	{
		GameObject.Find("GameManager").GetComponent<GameManager>().VerifyWinner(this.name);
		m_DicesSpriteIndex = 0;
	}

	public void DeactivateAnimationFinish()
	{
		m_AnimationDicesFinish = false;
	}

	public void DeactiveDiceSprite()
	{
		for (int i = 0; i < m_Dices.Length; i++)
		{
			m_Dices[i].GetComponent<Image>().enabled = false;
		}
		m_DicesText.GetComponent<Text>().text = string.Empty;
	}

	public void SetText(string dicesText)
	{
		m_DicesText.GetComponent<Text>().text = dicesText;
		GameObject.Find("GameManager").GetComponent<GameManager>().ConvertTextToImage(dicesText);
	}

	public void SetText2(string dicesText)
	{
		m_DicesText.GetComponent<Text>().text = dicesText;
		GameObject.Find("GameManager").GetComponent<GameManager>().ConvertTextToImage2(dicesText);
	}

	public void AssignDiceValues(int[] diceValues)
	{
		for (int i = 0; i < diceValues.Length; i++)
		{
			// Face values are 1-based: value 1 picks s_DiceTextures[0].
			m_Dices[i].GetComponent<Image>().sprite = GameManager.s_DiceTextures[diceValues[i]-1];
		}
	}
}
