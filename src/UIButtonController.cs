/*
 * Swaps a UI Image between its starting sprite and a highlight sprite; a selected flag keeps the
 * highlight from being undone.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonController : MonoBehaviour {
	Sprite m_OriginalImage;
	public Sprite m_PointerUpImage;
	bool m_Selected;

	// Use this for initialization
	void Awake () {
		// Captured in Awake so the starting sprite is stored before OnEnable or MenuManager.Start
		// change it.
		m_OriginalImage = GetComponent<Image>().sprite;
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangePointerUpImage()
	{
		GetComponent<Image>().sprite = m_PointerUpImage;
	}

	public void ChangeOriginalImage()
	{
		// A selected button keeps its highlight, so ChangeSelected(false) must come first to
		// restore it.
		if (!m_Selected)
		{
			GetComponent<Image>().sprite = m_OriginalImage;
		}
	}

	public void ChangeSelected(bool option)
	{
		m_Selected = option;
	}

	public void DeactiveOthers()
	{
		// Resets every active object tagged Number, this one included.
		GameObject[] numbers = GameObject.FindGameObjectsWithTag("Number");

		for (int i = 0; i < numbers.Length; i++)
		{
			numbers[i].GetComponent<UIButtonController>().ChangeSelected(false);
			numbers[i].GetComponent<UIButtonController>().ChangeOriginalImage();
		}
	}

	void OnEnable()
	{
		GetComponent<Image>().sprite = m_OriginalImage;
	}
}
