using UnityEngine;

public class WinScreen : MonoBehaviour 
{
	public TextMesh secondLine;
	public TextMesh thirdLine;

	void Awake()
	{
		// Registers itself for GameManager.WinGame and stays hidden until the game is won.
		GameManager.Singleton().SetWinScreen(this);
		gameObject.SetActive(false);
	}

	public void Display()
	{
		gameObject.SetActive(true);
	}
}
