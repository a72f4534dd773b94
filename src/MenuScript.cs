/*
 * Drives a keyboard menu: Up and Down move a highlight through MenuEntries, and Return sends the
 * selected entry's Effect string as a message to this object. Effect must therefore name a method
 * on this object, such as StartGame or Credits.
 */
using UnityEngine;

using IxlaRen.Architectural;

[System.Serializable]
public class MenuEntry
{
		public GameObject MenuGameObject; //GameObject text
		public string MenuName; //Menu entry item
		public string Effect; //Function to call if activated
}

public class MenuScript : MonoBehaviour {

		public MenuEntry[] MenuEntries; //List of menu entries
		private int currentEntry;
	
		public void Start()
		{
				currentEntry = 0;
		}

		public void Update()
		{
				if(MenuEntries == null)
				{
					Debug.LogError("MenuEntries cannot be null!");
					return; //Error but don't crash
				}

				if(SelectedEntryObjectIsNull())
					return; 

				// The old entry is reset to white before the index moves, so only the final
				// selection ends up red.
				MenuEntries[currentEntry].MenuGameObject.renderer.material.color = Color.white;
				if(Input.GetKeyDown (KeyCode.DownArrow) && currentEntry < MenuEntries.Length - 1)
				{
						currentEntry++;
				}

				if(Input.GetKeyDown (KeyCode.UpArrow) && currentEntry >= 1)
				{
						currentEntry--;
				}

				// Checked again because the index may have just changed.
				if(SelectedEntryObjectIsNull())
					return;
				MenuEntries[currentEntry].MenuGameObject.renderer.material.color = Color.red;

				if(Input.GetKeyDown(KeyCode.Return))
				{
						Debug.Log ("EXECUTE: " + MenuEntries[currentEntry].MenuName);
						this.gameObject.SendMessage(MenuEntries[currentEntry].Effect);
				}
		}

		public void StartGame()
		{
				// StateEntered listeners run synchronously before the scene load is requested.
				GameStateManager.Instance.EnterState(GameStateManager.GameState.Playing);
				
				Application.LoadLevel("Malcom");
		}

		public void Credits()
		{
				GameStateManager.Instance.EnterState(GameStateManager.GameState.TitleScreen);
				Application.LoadLevel("Credits");
		}

		/// <summary>
		/// Logs an error and returns true when the current entry has no GameObject, which lets
		/// Update skip the frame.
		/// </summary>
		private bool SelectedEntryObjectIsNull()
		{
				GameObject selectedEntry = MenuEntries [currentEntry].MenuGameObject;
		
				if(selectedEntry == null)
			Debug.LogError(string.Format(
						"Error! MenuEntries GameObject for entry {0} is null!",currentEntry));
				else
						return false;

				return true;
		}
}
