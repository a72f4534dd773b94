using UnityEngine;

public class IconsManager : MonoBehaviour {

	public TextMesh text;

	// Use this for initialization
	void Start () {

		// Subscribes in Start but unsubscribes in OnDisable, so a disable then enable leaves it
		// unsubscribed.
		PlayerLife.ModifylifeHud += modifyIcons;

	}

	void modifyIcons(string  icons)
	{
			text.text = icons;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnDisable()
	{
				PlayerLife.ModifylifeHud -= modifyIcons;
	}
}
