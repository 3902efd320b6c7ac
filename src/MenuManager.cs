/*
 * Runs the main menu: it stores the chosen player count in PlayerPrefs under "players", highlights
 * the matching button in numbers, loads the game scene and quits on Escape.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {
	public GameObject[] numbers;

	// Use this for initialization
	void Start () {
		// Defaults to 2 and is written back so the key exists. numbers is indexed by players-2, so
		// numbers[0] stands for 2 players.
		int currentPlayers = PlayerPrefs.GetInt("players", 2);
		PlayerPrefs.SetInt("players", currentPlayers);
		numbers[currentPlayers-2].GetComponent<UIButtonController>().ChangePointerUpImage();
		numbers[currentPlayers-2].GetComponent<UIButtonController>().ChangeSelected(true);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

	public void StartGame()
	{
		SceneManager.LoadScene("DiceWars2");
	}

	public void SetPlayerCount(int players)
	{
		PlayerPrefs.SetInt("players", players);
		// Only the other buttons are cleared here; the pressed button's own selected state is not
		// set.
		DeactiveOthers(players-2);
	}

	public void DeactiveOthers(int current)
	{
		for (int i = 0; i < numbers.Length; i++)
		{
			if (current != i)
			{
				numbers[i].GetComponent<UIButtonController>().ChangeSelected(false);
				numbers[i].GetComponent<UIButtonController>().ChangeOriginalImage();
			}
		}
	}
}
