/*
 * Represents one territory of the board: it holds an owner colour index, a dice stack object and a
 * list of adjacent pieces, and it reads taps to pick an attack origin and target. Tap handling
 * writes the selection into GameManager's static fields (origin, target, selected flag) and asks
 * GameManager to run the attack once a target is tapped. Walks over m_PiecesAround score attacks
 * by dice-count ratio, count connected same-colour regions with flood fills guarded by per-piece
 * flags, and hand this territory over to an inactive neighbour. Dice changes are passed on to the
 * Dice component on m_Dice.
 */
using UnityEngine;


public class MapPiece : MonoBehaviour {
	/// <summary>
	/// Identifier written into GameManager's origin and target fields and compared in
	/// VerifyNeighbor; the probability methods also report pieces by it.
	/// </summary>
	public int m_ArrayPosition;
	public GameObject m_MapPieceBack;
	/// <summary>
	/// Owner index; it picks the colour from GameManager.m_DefaultColor and is compared with
	/// GameManager.m_CurrentTurn to decide whose piece this is.
	/// </summary>
	int m_ColorIndex;
	/// <summary>
	/// True while the sprite is painted black as selected; only SetActiveColor and SetInactiveColor
	/// change it.
	/// </summary>
	bool m_IsActive;
	/// <summary>
	/// Inactive entries count as absent in every neighbour walk below.
	/// </summary>
	public GameObject[] m_PiecesAround;
	public GameObject m_Dice;
	int m_DiceCount;
	bool m_IsProbabilityCalculated;
	/// <summary>
	/// Visited flags for CalculateConections2 and CalculateConections3. They are only ever set to
	/// true in this class, so they must be reset elsewhere before each new count, or pieces already
	/// visited are skipped.
	/// </summary>
	public bool m_IsConnectedCalculated;
	public bool m_IsConnectedCalculatedTmp;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Input is read only while a game is running, play mode is on, no turn action is in
		// progress and the turn index is 0.
		if (GameManager.m_IsPlayingGame)
		{	
			if (GameManager.m_PlayModeActive && GameManager.m_IsActiveTurn == false &&  GameManager.m_CurrentTurn == 0)
			{
				// Origin selection applies in two cases. In the first, no origin is chosen yet,
				// and this piece belongs to the current turn and holds more than one die. In the
				// second, this piece is the chosen origin and is tapped again to deselect it.
				if ((GameManager.m_CurrentTurn == m_ColorIndex && GameManager.m_CurrentTurnOrigin == -1 && (m_Dice.GetComponent<Dice>().GetDiceListSize() > 1))
					|| (GameManager.m_CurrentTurn == m_ColorIndex && GameManager.m_CurrentTurnOrigin == m_ArrayPosition && m_IsActive))
				{
					if (Input.touchCount > 0)
					{
						Touch touch = Input.GetTouch(0);
						if (touch.phase == TouchPhase.Began)
						{
							Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
							
							RaycastHit2D hit =  Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
							
							if (hit)
							{
								// The hit is matched by GameObject name, so piece names must be
								// unique for the right piece to respond.
								if( hit.collider.gameObject.name == this.name)
								{
									// Toggle: the first tap marks this piece as origin, and the
									// second tap clears the origin back to -1.
									if (m_IsActive == false)
									{
										SetActiveColor();

										GameManager.m_CurrentTurnOrigin = m_ArrayPosition;
										GameManager.m_TurnSelected = true;
									}
									else
									{
										SetInactiveColor();
										GameManager.m_CurrentTurnOrigin = -1;
										GameManager.m_TurnSelected = false;
									}
								}
							}
						}
					}
				}

				// Target selection: once an origin is chosen, a piece of another colour reacts
				// only if GameManager.VerifyNeighbor accepts this piece's position.
				if (GameManager.m_CurrentTurn != m_ColorIndex && GameManager.m_TurnSelected == true)
				{
					if (GameObject.Find("GameManager").GetComponent<GameManager>().VerifyNeighbor(m_ArrayPosition) == true)
					{
						if (Input.touchCount > 0)
						{
							Touch touch = Input.GetTouch(0);
							if (touch.phase == TouchPhase.Began)
							{
								Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
								
								RaycastHit2D hit =  Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
								
								if (hit)
								{
									if( hit.collider.gameObject.name == this.name)
									{
										if (m_IsActive == false)
										{
											SetActiveColor();
										}

										// The target is stored and the selected flag is cleared
										// before RealizeAttack runs, so the attack can read both
										// origin and target from GameManager's statics.
										GameManager.m_CurrentTurnTarget = m_ArrayPosition;
										GameManager.m_TurnSelected = false;

										GameObject.Find("GameManager").GetComponent<GameManager>().RealizeAttack();
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears the global selection only when this piece is the selected one; unselected pieces
	/// leave it alone.
	/// </summary>
	public void DeactivePieceWithEndTurn() 
	{
		if (m_IsActive == true)
		{
			SetInactiveColor();
			
			GameManager.m_CurrentTurnOrigin = -1;
			GameManager.m_TurnSelected = false;
		}
	}
	
	/// <summary>
	/// StartAttack leaves m_TurnSelected true and StartDeffense sets it false, and the target
	/// branch in Update needs it true.
	/// </summary>
	public void StartAttack()
	{
		SetActiveColor();
		GameManager.m_TurnSelected = true;
	}
	
	public void StartDeffense()
	{
		SetActiveColor();
		GameManager.m_TurnSelected = false;
	}

	public void SetActiveColor() 
	{
		GetComponent<SpriteRenderer>().color = Color.black;
		m_IsActive = true;
	}

	/// <summary>
	/// Restores the owner colour on sprite and dice. It also repaints after a colour change (see
	/// ChangeColorIndex).
	/// </summary>
	public void SetInactiveColor() 
	{
		GetComponent<SpriteRenderer>().color = GameManager.m_DefaultColor[m_ColorIndex];

		ChangeDiceColor(m_ColorIndex);

		m_IsActive = false;
	}

	public void SetColorIndex(int colorIndex) {
		m_ColorIndex = colorIndex;
	}

	/// <summary>
	/// Tells whether this piece still has a way out. With several neighbours it is true only if at
	/// least two are active: 4 neighbours with 3 inactive gives 3 &gt;= 3, so false. With one
	/// neighbour, that one must be active.
	/// </summary>
	public bool VerifyPath() 
	{
		if (m_PiecesAround.Length > 1)
		{
			int inactiveCount = 0;
			for (int i = 0; i < m_PiecesAround.Length; i++)
			{
				if (!m_PiecesAround[i].activeSelf)
				{
					inactiveCount++;
				}
			}

			if (inactiveCount >= (m_PiecesAround.Length - 1))
			{
				return false;
			}
			return true;
		}
		else
		{
			if (m_PiecesAround[0].activeSelf)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Same test, but the neighbour whose position equals the given piece's position is left out,
	/// and the threshold is Length-2. For example, 4 neighbours including that piece leaves 3
	/// others: 1 inactive gives true, and 2 inactive gives 2 &gt;= 2, so false.
	/// </summary>
	public bool VerifyPath(GameObject piece) 
	{
		if (m_PiecesAround.Length > 1)
		{
			int inactiveCount = 0;
			for (int i = 0; i < m_PiecesAround.Length; i++)
			{
				if (Vector3.Distance(m_PiecesAround[i].transform.position, piece.transform.position) != 0)
				{
					if (!m_PiecesAround[i].activeSelf)
					{
						inactiveCount++;
					}
				}
			}

			if (inactiveCount >= (m_PiecesAround.Length - 2))
			{
				return false;
			}
			return true;
		}
		else
		{
			if (m_PiecesAround[0].activeSelf)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Moves this territory into the first inactive neighbour that would still have a way out
	/// without this piece. That neighbour is activated and takes this colour, then this piece hides
	/// itself. At most one neighbour changes; if none qualifies, nothing happens.
	/// </summary>
	public void ActivateRequieredPiece () 
	{
		if (m_PiecesAround.Length > 1)
		{
			for (int i = 0; i < m_PiecesAround.Length; i++)
			{
				if (!m_PiecesAround[i].activeSelf)
				{
					if (m_PiecesAround[i].GetComponent<MapPiece>().VerifyPath(this.gameObject))
					{
						m_PiecesAround[i].SetActive(true);
						m_PiecesAround[i].GetComponent<MapPiece>().SetColorIndex(this.m_ColorIndex);
						m_PiecesAround[i].GetComponent<MapPiece>().SetInactiveColor();
						
						this.gameObject.SetActive(false);
						return;
					}
				}
			}
		}
		else
		{
			// With a single neighbour no path check is made; the move happens whenever it is
			// inactive.
			if (!m_PiecesAround[0].activeSelf)
			{
				m_PiecesAround[0].SetActive(true);
				m_PiecesAround[0].GetComponent<MapPiece>().SetColorIndex(this.m_ColorIndex);
				m_PiecesAround[0].GetComponent<MapPiece>().SetInactiveColor();
				
				this.gameObject.SetActive(false);
				return;
			}
		}
	}

	/// <summary>
	/// Unlike SetColorIndex, this repaints sprite and dice straight away.
	/// </summary>
	public void ChangeColorIndex(int colorIndex) {
		m_ColorIndex = colorIndex;
		SetInactiveColor();
	}

	public void ChangeDiceColor(int colorIndex)
	{
		m_Dice.GetComponent<Dice>().ChangeDiceColor(colorIndex);
	}

	public int GetIndexColor() 
	{
		return m_ColorIndex;
	}

	public void AddDices() 
	{
		m_Dice.GetComponent<Dice>().AddDice();
	}

	/// <summary>
	/// Invoke finds the method by name, so renaming AddDices breaks this delayed call without a
	/// compile error.
	/// </summary>
	public void AddDicesInvoke(float time) 
	{
		Invoke("AddDices", time);
	}

	public void AddMultipleDices(int count)
	{
		m_Dice.GetComponent<Dice>().AddMultipleDice(count);
	}

	public void RemoveDices()
	{
		m_Dice.GetComponent<Dice>().RemoveDice();
	}

	public void RemoveAllDices()
	{
		m_Dice.GetComponent<Dice>().RemoveAllDice();
	}

	public int[] GetDiceListValues()
	{
		return m_Dice.GetComponent<Dice>().GetDiceListValues();
	}

	/// <summary>
	/// Only active neighbours are matched, so an inactive adjacent piece with that id gives false.
	/// </summary>
	public bool VerifyNeighbor(int idNeighbor)
	{
		for (int i = 0; i < m_PiecesAround.Length; i++ )
		{
			if (m_PiecesAround[i].activeSelf)
			{
				if (m_PiecesAround[i].GetComponent<MapPiece>().m_ArrayPosition == idNeighbor)
				{
					return true;
				}
			}
		}
		return false;		
	}


	/// <summary>
	/// Finds the best attack among this piece and its active same-colour neighbours. First this
	/// piece is scored from a -1 baseline. Then each neighbour whose probability flag is clear is
	/// scored against the running best, so it wins only by beating it. inProbability and attacker
	/// are overwritten only when exceeded, and defender starts as this piece's own position.
	/// </summary>
	public int LookForNeighbor( ref float inProbability, ref int attacker)
	{	
		int defender = m_ArrayPosition;
		float currentProbability;
		float tmpProbability;

		//Primero calcula la probabilidad en esta pieza, por el hecho de que si tiene bastantes dados las posibilidades de atacar aumentan
		currentProbability = CalculateProbability(-1, ref defender);
		if (currentProbability > inProbability)
		{
			inProbability = currentProbability;
			attacker = m_ArrayPosition;
		}

		for (int i = 0; i < m_PiecesAround.Length; i++)
		{
			if (m_PiecesAround[i].activeSelf)
			{
				if (m_PiecesAround[i].GetComponent<MapPiece>().GetIndexColor() == this.GetIndexColor())
				{
					if (!(m_PiecesAround[i].GetComponent<MapPiece>().GetProbabilityState()))
					{
						tmpProbability = m_PiecesAround[i].GetComponent<MapPiece>().CalculateProbability(currentProbability, ref defender);

						if (tmpProbability > currentProbability)
						{
							currentProbability = tmpProbability;
							inProbability = currentProbability;
							attacker = m_PiecesAround[i].GetComponent<MapPiece>().m_ArrayPosition;
						}
					}
				}
			}
		}
		return defender;
	}

	/// <summary>
	/// Scores attacks as this piece's dice count divided by each active enemy neighbour's count.
	/// For example, 6 dice against neighbours with 3 and 4 gives 2.0 and 1.5; with inProbability
	/// 1.0 it returns 2.0, and index points at the 3-dice piece. The result never falls below
	/// inProbability, and index changes only when a ratio beats it.
	/// </summary>
	public float CalculateProbability( float inProbability, ref int index) 
	{
		float probability = inProbability;
		float tmpProbability = -1;

		for (int i = 0; i < m_PiecesAround.Length; i++)
		{
			if (m_PiecesAround[i].activeSelf)
			{
				if (m_PiecesAround[i].GetComponent<MapPiece>().GetIndexColor() != this.GetIndexColor())
				{
					// Sizes are held as floats so the ratio is not cut by integer division.
					float thisDiceListSize = m_Dice.GetComponent<Dice>().GetDiceListSize();
					float otherDiceListSize = m_PiecesAround[i].GetComponent<MapPiece>().m_Dice.GetComponent<Dice>().GetDiceListSize();

					if (thisDiceListSize / otherDiceListSize > tmpProbability)
					{
						tmpProbability = thisDiceListSize / otherDiceListSize;

						//Mantiene el registro de la mayor probabilidad de ganar
						if (tmpProbability > probability)
						{
							probability = tmpProbability;
							index = m_PiecesAround[i].GetComponent<MapPiece>().m_ArrayPosition;
						}
					}
				}
			}
		}

		return probability;
	}

	/// <summary>
	/// Counts active same-colour neighbours whose flag is clear; the flag it sets is this piece's
	/// own.
	/// </summary>
	public int CalculateConections()
	{
		int count = 0;

		for (int i = 0; i < m_PiecesAround.Length; i++)
		{
			if (m_PiecesAround[i].activeSelf &&
				m_PiecesAround[i].GetComponent<MapPiece>().GetIndexColor() ==  this.GetIndexColor() &&
				!m_PiecesAround[i].GetComponent<MapPiece>().m_IsConnectedCalculated)
			{
				count ++;
				m_IsConnectedCalculated = true;
			}
		}

		return count;
	}

	/// <summary>
	/// Depth-first flood fill that counts this piece plus every same-colour piece reachable through
	/// active neighbours. For a chain A-B-C started at A, A counts 1, then B and C count 1 each,
	/// for a total of 3; B's look back at A is stopped by A's flag.
	/// </summary>
	public int CalculateConections2() {
		//No calculado para este turno
		int count = 0;

		// An already flagged piece returns 0, which also ends the recursion.
		if (!m_IsConnectedCalculated) {
			if (this.gameObject.activeSelf && !m_IsConnectedCalculated) {
				count++;
				m_IsConnectedCalculated = true;
			}

			for (int i = 0; i < m_PiecesAround.Length; i++) {
				if (m_PiecesAround[i].activeSelf
					&& m_PiecesAround [i].GetComponent<MapPiece> ().GetIndexColor () == this.GetIndexColor ()
					&& !m_PiecesAround [i].GetComponent<MapPiece> ().m_IsConnectedCalculated) 
				{
					count += m_PiecesAround [i].GetComponent<MapPiece> ().CalculateConections2 ();
				}
			}
		}
		return count;
	}
	/// <summary>
	/// Same fill on the separate Tmp flag and limited to the given colour, so it leaves
	/// m_IsConnectedCalculated untouched. A start piece of another colour returns 0.
	/// </summary>
	public int CalculateConections3(int turn) {
		//No calculado para este turno
		int count = 0;


		if (!m_IsConnectedCalculatedTmp && this.GetIndexColor() == turn) {

			if (this.gameObject.activeSelf && !m_IsConnectedCalculatedTmp) {
				count++;
				m_IsConnectedCalculatedTmp = true;
			}

			for (int i = 0; i < m_PiecesAround.Length; i++) {
				if (m_PiecesAround[i].activeSelf
					&& m_PiecesAround [i].GetComponent<MapPiece> ().GetIndexColor () == turn
					&& !m_PiecesAround [i].GetComponent<MapPiece> ().m_IsConnectedCalculatedTmp) 
				{
					count += m_PiecesAround [i].GetComponent<MapPiece>().CalculateConections3 (turn);
				}
			}
		}
		return count;
	}

	public void SetProbabilityState()
	{
		// LookForNeighbor reads this flag through GetProbabilityState to skip neighbours.
		m_IsProbabilityCalculated = false;
	}
	
	public bool GetProbabilityState()
	{
		return m_IsProbabilityCalculated;
	}

/// <summary>
/// Debug functions
/// </summary>
	public void CalculateProbabilityInvoke()
	{
		// Logs the best ratio and its target; the target stays 0 when no enemy neighbour is
		// active.
		int i = 0;
		float prob = CalculateProbability(-1, ref i);
		Debug.Log("name: " + this.name + "  " + prob + "  " + i);
	}

	public void LookForNeighborInvoke()
	{
		// A starting best of 0 means any positive ratio gets reported.
		float inProb = 0;
		int attacker = 0;
		int defender = LookForNeighbor(ref inProb, ref attacker);

		Debug.Log("name: " + this.name + "  " + inProb + "  " + attacker + " " + defender);
	}
}
