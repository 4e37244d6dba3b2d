/*
 * Draws two immediate-mode buttons. One moves the active car through cars and wraps from the last
 * back to the first, and the other loads the MafiaCity scene. Start shows only the first car and
 * resets the index.
 */
using UnityEngine;

public class NextCar : MonoBehaviour
{
	
	public GameObject[] cars;
	private int i;

	void OnGUI ()
	{
		if (GUI.Button(new Rect(Screen.width / 2 - (200 / 2), Screen.height - 70, 200, 50), "ChangeCar"))
		{
			SelectNext();
			
		}

		if (GUI.Button(new Rect(100, 70, 200, 50), "Go to City"))
		{
			clickStart();
		}
	}

	void Start ()
	{
		i = 0;
		while (i <= cars.Length - 1)
		{
			cars[i].gameObject.SetActive(false);
			i++;
		}
		// Needs at least one entry in cars.
		cars[0].gameObject.SetActive(true);
		i = 0;
	}

	void Update ()
	{
	}
	
	private void SelectNext()
	{
		cars[i].gameObject.SetActive(false);
		if (i == cars.Length - 1)
			i = 0;
		else
			i++;
		cars[i].gameObject.SetActive(true);
	}

	public void clickStart() {
		TransitionManager.Instance.navigateToScene("MafiaCity");
	}
}
