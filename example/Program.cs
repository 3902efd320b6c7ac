// The start: runs the game from typed commands, one a line, and prints the screen as text after each.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Printed when a command is unknown, comes in the wrong scene, or has arguments out of range.
	/// </summary>
	const string Help = "commands: players N (2 to 8) | start | tap C R (column 0-7, row 0-5) | end | pinch D | escape | wait S | quit";

	public static void Main()
	{
		Host.StartMenu();
		// One frame runs the menu's Start messages before the first print; with no game yet,
		// Settle stops after that frame.
		Host.Settle();
		Print();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A missing or unparsable argument becomes NaN, and NaN fails every comparison, so the
			// range checks reject it: "tap 3" leaves b as NaN, fails b >= 0 and prints the help.
			float a = words.Length > 1 && float.TryParse(words[1], out float first) ? first : float.NaN;
			float b = words.Length > 2 && float.TryParse(words[2], out float second) ? second : float.NaN;
			bool inGame = Host.s_GameManager != null;
			string command = words.Length > 0 ? words[0] : "";

			// The cast truncates, so "players 2.7" passes the range check and picks 2, and "tap
			// 7.9 0" taps column 7. "escape" and "wait" work in either scene.
			if (command == "players" && !inGame && a >= 2 && a <= 8) Host.Players((int)a);
			else if (command == "start" && !inGame) Host.s_Menu.StartGame();
			else if (command == "tap" && inGame && a >= 0 && a < Host.Columns && b >= 0 && b < Host.Rows) Host.Tap((int)a, (int)b);
			else if (command == "end" && inGame) Host.s_GameManager.EndTurn();
			else if (command == "pinch" && inGame && !float.IsNaN(a)) Host.Pinch(a);
			else if (command == "escape") Host.Escape();
			else if (command == "wait" && a >= 0) Host.Wait(a);
			else if (command == "quit") Application.Quit();
			else
			{
				Console.WriteLine(Help);
				// A rejected command skips Settle and Print, so no frame runs.
				continue;
			}
			// Settling lets pending invokes and computer turns play out until player 0 can act,
			// the game ends, or a minute of game time has passed.
			Host.Settle();
			Print();
		}
	}

	/// <summary>
	/// The screen as text: the menu's buttons, or the game's turn, grid, panels, camera and chips.
	/// </summary>
	static void Print()
	{
		Console.WriteLine("----");
		if (Host.s_GameManager == null)
		{
			foreach (GameObject button in Host.s_Menu.numbers)
			{
				Console.WriteLine(button.name + ": " + button.GetComponent<Image>().sprite.name);
			}
			return;
		}

		Console.WriteLine("turn: player " + GameManager.m_CurrentTurn + " (" + Host.ColorNames[GameManager.m_CurrentTurn] + "), "
			+ (GameManager.m_IsPlayingGame ? "game on" : "game over"));
		Console.WriteLine("     c0   c1   c2   c3   c4   c5   c6   c7");
		for (int row = 0; row < Host.Rows; row++)
		{
			string text = "r" + row + "   ";
			for (int column = 0; column < Host.Columns; column++)
			{
				MapPiece region = Host.s_Regions[row * Host.Columns + column];
				// A black region sprite counts as highlighted and gets a "*".
				bool highlighted = region.GetComponent<SpriteRenderer>().color.Equals(Color.black);
				// A hidden region prints as a dot. A shown one prints as owner:dice, for example
				// "1:3".
				text += region.gameObject.activeSelf
					? region.GetIndexColor() + ":" + region.m_Dice.GetComponent<Dice>().GetDiceListSize() + (highlighted ? "* " : "  ")
					: " .   ";
			}
			Console.WriteLine(text);
		}

		GameObject[][] digits = { Host.s_GameManager.m_AttackerNumbers, Host.s_GameManager.m_DefenderNumbers };
		for (int i = 0; i < 2; i++)
		{
			string faces = "";
			foreach (GameObject die in Host.s_Panels[i].m_Dices)
			{
				Image image = die.GetComponent<Image>();
				// Substring(4) drops the "die " prefix that Host gives the die sprites, which
				// leaves the face.
				faces += die.activeSelf && image.enabled ? image.sprite.name.Substring(4) + " " : "";
			}
			string digitNames = "";
			foreach (GameObject digit in digits[i])
			{
				// Substring(6) drops the "digit " prefix and leaves the digit.
				digitNames += digit.activeSelf ? digit.GetComponent<Image>().sprite.name.Substring(6) + " " : "";
			}
			Console.WriteLine(Host.s_Panels[i].name + ": faces " + faces + "| text " + Host.s_Panels[i].m_DicesText.GetComponent<Text>().text + " | digits " + digitNames);
		}
		Console.WriteLine("restore dice: " + Host.s_RestoreDice.GetDiceCount());
		Console.WriteLine("camera size: " + Host.s_Camera.orthographicSize);
		string chips = "";
		foreach (SpriteRenderer chip in Host.s_Chips)
		{
			// The colour is matched by value against Host.Colors. A chip with no match prints "-".
			int index = Array.IndexOf(Host.Colors, chip.color);
			chips += (index >= 0 ? Host.ColorNames[index] : "-") + " ";
		}
		Console.WriteLine("chips: " + chips);
	}
}
