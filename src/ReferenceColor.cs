using UnityEngine;

/// <summary>
/// Sprite showing the colour of a player slot.
/// </summary>
public class ReferenceColor : MonoBehaviour {
	public int m_ColorIndex;

	// Use this for initialization
	void Start () {
		// Delayed, presumably until the colour table has been filled in elsewhere.
		Invoke("ChangeColor", 2.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void ChangeColor()
	{
		GetComponent<SpriteRenderer>().color = GameManager.m_DefaultColor[m_ColorIndex];
	}
}
