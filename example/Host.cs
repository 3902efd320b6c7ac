// The host's part of the engine: builds the two scenes in code, as the scene files would hold them, and
// turns commands into touches, clicks and keys. Missing art is blank placeholder sprites named for what
// they show.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Host
{
	public const int Columns = 8;
	public const int Rows = 6;
	const float Spacing = 1.5f;
	public static readonly Color[] Colors = { Color.red, Color.blue, Color.green, Color.yellow, Color.magenta, Color.cyan, Color.gray, new Color(1, 0.5f, 0) };
	public static readonly string[] ColorNames = { "red", "blue", "green", "yellow", "magenta", "cyan", "gray", "orange" };

	public static MenuManager s_Menu;
	public static GameManager s_GameManager;
	public static Camera s_Camera;
	public static MapPiece[] s_Regions;
	public static UIDice[] s_Panels;
	public static UIRestoreDice s_RestoreDice;
	public static SpriteRenderer[] s_Chips;

	/// <summary>
	/// Builds the menu, the first scene; the game scene is the one scene that the scripts load by name.
	/// </summary>
	public static void StartMenu()
	{
		Engine.Clear();
		s_GameManager = null;
		SceneManager.builder = sceneName => BuildGame();

		s_Menu = new GameObject("MenuManager").AddComponent<MenuManager>();
		s_Menu.numbers = new GameObject[7];
		for (int i = 0; i < s_Menu.numbers.Length; i++)
		{
			GameObject button = new GameObject("Number " + (i + 2));
			button.tag = "Number";
			button.AddComponent<Image>().sprite = new Sprite { name = "button " + (i + 2) };
			button.AddComponent<UIButtonController>().m_PointerUpImage = new Sprite { name = "button " + (i + 2) + " pressed" };
			s_Menu.numbers[i] = button;
		}
	}

	static void BuildGame()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		s_Camera = camera.AddComponent<Camera>();
		s_Camera.orthographic = true;
		s_Camera.orthographicSize = 5;
		camera.AddComponent<AudioSource>().volume = 0.25f;
		camera.AddComponent<PinchZoom>();

		s_GameManager = new GameObject("GameManager").AddComponent<GameManager>();
		s_GameManager.m_Colors = (Color[])Colors.Clone();
		s_GameManager.m_DiceSprites = Sprites("die ", 1, 6);
		s_GameManager.m_NumberSprites = Sprites("digit ", 0, 10);

		s_Regions = new MapPiece[Columns * Rows];
		s_GameManager.m_MapPieces = new GameObject[s_Regions.Length];
		for (int i = 0; i < s_Regions.Length; i++)
		{
			GameObject piece = new GameObject("Region " + (i % Columns) + " " + (i / Columns));
			piece.transform.position = new Vector3((i % Columns - (Columns - 1) / 2f) * Spacing, ((Rows - 1) / 2f - i / Columns) * Spacing, 0);
			piece.AddComponent<SpriteRenderer>();
			piece.AddComponent<BoxCollider2D>().size = new Vector2(Spacing, Spacing);
			s_Regions[i] = piece.AddComponent<MapPiece>();
			s_Regions[i].m_ArrayPosition = i;
			s_Regions[i].m_Dice = new GameObject(piece.name + " dice");
			s_Regions[i].m_Dice.AddComponent<Dice>().m_Dices = Parts<SpriteRenderer>(piece.name + " die ", 8);
			s_GameManager.m_MapPieces[i] = piece;
		}
		// The neighbours are the regions around, diagonals included.
		for (int i = 0; i < s_Regions.Length; i++)
		{
			List<GameObject> around = new List<GameObject>();
			for (int j = 0; j < s_Regions.Length; j++)
			{
				if (j != i && System.Math.Abs(j % Columns - i % Columns) <= 1 && System.Math.Abs(j / Columns - i / Columns) <= 1)
				{
					around.Add(s_Regions[j].gameObject);
				}
			}
			s_Regions[i].m_PiecesAround = around.ToArray();
		}

		s_Panels = new UIDice[2];
		string[] panelNames = { "AttackerDice", "DefenderDice" };
		for (int i = 0; i < 2; i++)
		{
			s_Panels[i] = new GameObject(panelNames[i]).AddComponent<UIDice>();
			s_Panels[i].m_Dices = Parts<Image>(panelNames[i] + " die ", 8);
			s_Panels[i].m_DicesText = new GameObject(panelNames[i] + " text");
			s_Panels[i].m_DicesText.AddComponent<Text>();
		}
		s_GameManager.m_AttackerDice = s_Panels[0].gameObject;
		s_GameManager.m_DefenderDice = s_Panels[1].gameObject;
		s_GameManager.m_AttackerNumbers = Parts<Image>("AttackerDigit ", 2);
		s_GameManager.m_DefenderNumbers = Parts<Image>("DefenderDigit ", 2);

		s_RestoreDice = new GameObject("RestoreDice").AddComponent<UIRestoreDice>();
		s_RestoreDice.m_Dices = Parts<Image>("RestoreDie ", 8);
		s_GameManager.m_RestoreDice = s_RestoreDice.gameObject;

		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>().m_AudioClips = new AudioClip[] { new AudioClip { name = "attack" } };
		s_GameManager.m_SoundManager = sound;

		s_Chips = new SpriteRenderer[8];
		for (int i = 0; i < s_Chips.Length; i++)
		{
			GameObject chip = new GameObject("Chip " + i);
			s_Chips[i] = chip.AddComponent<SpriteRenderer>();
			chip.AddComponent<ReferenceColor>().m_ColorIndex = i;
		}
	}

	static Sprite[] Sprites(string name, int first, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			sprites[i] = new Sprite { name = name + (first + i) };
		}
		return sprites;
	}

	/// <summary>
	/// Hidden objects with one component each, such as the die sprites of a stack or a panel.
	/// </summary>
	static GameObject[] Parts<T>(string name, int count) where T : Component, new()
	{
		GameObject[] parts = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			parts[i] = new GameObject(name + i);
			parts[i].AddComponent<T>();
			parts[i].SetActive(false);
		}
		return parts;
	}

	/// <summary>
	/// A click on the menu's button for the given player count, as the scene wires it.
	/// </summary>
	public static void Players(int count)
	{
		UIButtonController button = s_Menu.numbers[count - 2].GetComponent<UIButtonController>();
		button.ChangePointerUpImage();
		button.ChangeSelected(true);
		s_Menu.SetPlayerCount(count);
	}

	/// <summary>
	/// A one-finger touch over the region in the given column and row, under the camera as it is now.
	/// </summary>
	public static void Tap(int column, int row)
	{
		Vector3 world = s_Regions[row * Columns + column].transform.position;
		Vector3 centre = s_Camera.transform.position;
		float pixels = Screen.height / (2 * s_Camera.orthographicSize);
		Vector2 point = new Vector2(Screen.width / 2f + (world.x - centre.x) * pixels, Screen.height / 2f + (world.y - centre.y) * pixels);
		Input.touches = new Touch[] { new Touch { position = point, phase = TouchPhase.Began } };
		Engine.Step();
	}

	/// <summary>
	/// Two fingers moving the given pixels apart, or together when below 0, in one frame.
	/// </summary>
	public static void Pinch(float distance)
	{
		float x = Screen.width / 2f;
		float y = Screen.height / 2f;
		Input.touches = new Touch[] {
			new Touch { position = new Vector2(x - 100 - distance / 2, y), deltaPosition = new Vector2(-distance / 2, 0), phase = TouchPhase.Moved },
			new Touch { position = new Vector2(x + 100 + distance / 2, y), deltaPosition = new Vector2(distance / 2, 0), phase = TouchPhase.Moved }
		};
		Engine.Step();
	}

	public static void Escape()
	{
		Input.keys.Add(KeyCode.Escape);
		Engine.Step();
	}

	public static void Wait(float seconds)
	{
		for (float time = 0; time < seconds; time += Engine.frameLength)
		{
			Engine.Step();
		}
	}

	/// <summary>
	/// Runs a frame, then frames until the game waits for player 0 (nothing being resolved, player 0's
	/// turn), or is over, or a minute of game time has passed.
	/// </summary>
	public static void Settle()
	{
		Engine.Step();
		for (float time = 0; time < 60 && s_GameManager != null; time += Engine.frameLength)
		{
			if (Engine.pendingInvokes == 0 && (!GameManager.m_IsPlayingGame || (GameManager.m_CurrentTurn == 0 && !GameManager.m_IsActiveTurn)))
			{
				return;
			}
			Engine.Step();
		}
	}
}
