/*
 * Scrolls a colored prompt across a mask from right to left, then hides itself. ShowPromptText
 * places the text and sets the target; Update moves it each frame at moveSpeed until it arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptPanel : MonoBehaviour
{
	public Text promptText;
	public RectTransform maskTransfrom;

	private Vector3 moveTargetPosition;

	/// <summary>
	/// Units per second; e.g. a mask 400 wide and text 200 wide gives a path from 200 to -400, 600
	/// units, six seconds.
	/// </summary>
	private float moveSpeed = 100f;
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (promptText.gameObject.activeSelf)
		{
			promptText.transform.localPosition = Vector3.MoveTowards(promptText.transform.localPosition, moveTargetPosition, moveSpeed * Time.deltaTime);
			if (moveTargetPosition == promptText.transform.localPosition)
			{
				promptText.gameObject.SetActive(false);
				gameObject.SetActive(false);
			}
		}
	}

	public void ShowPromptText(string text,bool isError)
	{
		// While a prompt is still moving a new one is dropped, not queued.
		if (promptText.gameObject.activeSelf)
		{
			return;
		}

		if(isError)
		{
			promptText.color = Color.red;
		}
		else
		{
			promptText.color = Color.green;
		}

		promptText.text = text;
		promptText.transform.localPosition = new Vector3(maskTransfrom.sizeDelta.x / 2, 0, 0);
		promptText.gameObject.SetActive(true);
		moveTargetPosition = new Vector3(-maskTransfrom.sizeDelta.x / 2 - promptText.preferredWidth, 0, 0);
		gameObject.SetActive(true);
	}
}
