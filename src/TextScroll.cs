/*
 * Reveals a string in the sibling Text component one character per characterDelay seconds,
 * restarting the optional sound for each character. SetText must be called first: it fetches the
 * component, stores the string and resets the reveal, and Complete shows the rest at once.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextScroll : MonoBehaviour {

	public float characterDelay = 0.5f;
	public AudioSource audio;
	
	private string text;
	private Text textComponent;
	private string placedText;
	private float delayTimer;
	private bool updating;
	private int index;

	public void SetText(string text, int fontSize)
	{
        if (textComponent == null)
        {
            textComponent = gameObject.GetComponent<Text>();
        }

		this.text = text;
		placedText = string.Empty;
        textComponent.text = placedText;
        textComponent.fontSize = fontSize;
		delayTimer = 0.0f;
		updating = true;
		index = 0;
	}

	public bool IsComplete()
	{
		return placedText.Length == text.Length;
	}

	public void Complete()
	{
        textComponent.text = text;
		placedText = text;
		index = text.Length;
		updating = false;
	}

	void Update()
	{
		if (!updating)
		{
			return;
		}

		delayTimer += Time.deltaTime;
		
		if(delayTimer >= characterDelay)
		{
			// Subtracting keeps leftover time: with a delay of 0.5 and 0.7 s elapsed, 0.2 remains,
			// though only one character is added per frame.
			delayTimer -= characterDelay;
			
			if (index < text.Length)
			{
				if (audio != null)
				{
					audio.Stop();
					audio.Play();
				}
				
				placedText += text[index];
				index++;
                textComponent.text = placedText;
			}
			else
			{
				if (audio != null)
				{
					audio.Stop();
				}
				updating = false;
			}
		}
	}
}
