using UnityEngine;
using System.Collections.Generic;
using System;
public class TextureComposer : MonoBehaviour
{
	public List <Texture> Textures;
	
	public Renderer ObjRenderer;
	
	private static Dictionary<String, int> av;
	
	
	public void setTexture(int index) {
		
		
		ObjRenderer = gameObject.GetComponent<Renderer>();

		// Sets the material's main texture; index must be within Textures.
		ObjRenderer.material.mainTexture = Textures[index]; 
		
	}
	
	public void setTexture(String code) {
		int i = 0; 
		// An unknown code leaves i at 0, so Textures needs at least 4 entries for "last" and
		// "unit".
		switch (code) {
		case "first":
			i = 1;
			break;
		case "middle":
			i = 2;
			break;
		case "last":
			i = 3;
			break;
		case "unit":
			i = 3;  //last pillar is same as last color
			break;
		}
		
		ObjRenderer = gameObject.GetComponent<Renderer>();
		
		ObjRenderer.material.mainTexture = Textures[i]; 
		
	}
}
