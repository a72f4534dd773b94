/*
 * Turns one five-character row string into block instances. Each character other than '.' is
 * looked up in blockMapper to get a prefab, and the run of equal characters it sits in picks the
 * texture name "unit", "first", "middle" or "last". PalaceSpawner calls SpawnBlock once per row,
 * passing the row index and the parent block.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockSpawner : MonoBehaviour {
		
		public Dictionary<string,GameObject> blockMapper;


		public GameObject low;
		public GameObject big;
		public GameObject destroyable;


		// Use this for initialization
		void Awake () 
	{
				// Filled in Awake, which runs before any Start, so the map exists before rows are
				// spawned. A character other than '-', '^' or '#' has no key, and its lookup
				// throws.
				blockMapper = new Dictionary<string, GameObject> ();
				blockMapper.Add ("-", low);
				blockMapper.Add ("^", big);
				blockMapper.Add ("#", destroyable);
	}

	void createBlock(int x, int y, GameObject g, GameObject parent)
	{

			// Column x maps to 10*x - 20, so columns 0 to 4 land at -20, -10, 0, 10 and 20; row y
			// is spaced the same way along z.
			GameObject s = Instantiate (g, new Vector3(10 * x - 20, 0.5f, 10 * y - 20), Quaternion.identity) as GameObject;
			s.transform.parent = parent.transform;
	}

	void createBlock(int x, int y, GameObject g, GameObject parent, string textureName)
	{
				
				// The prefab needs a TextureComposer somewhere in its hierarchy for the texture
				// name to be applied.
				GameObject s = Instantiate (g, new Vector3(10 * x - 20, 0.5f, 10 * y - 20), Quaternion.identity) as GameObject;
				TextureComposer com = s.GetComponentInChildren<TextureComposer>();
				com.setTexture (textureName);
				s.transform.parent = parent.transform;
	}

	public void SpawnBlock(string BlockString, int position, GameObject parent)
	{
				// Only the first five characters are read, so the string needs at least five.
				// Example "--.^^": column 0 starts a run (first), column 1 ends it (last), column
				// 2 is skipped, column 3 is first and column 4 is last; a character with no equal
				// neighbour gets unit.
				for(int i=0; i < 5; i++)
				{
						if(BlockString[i] != '.')
						{
								if(i > 0 && i < 4 && BlockString[i+1] != BlockString[i])
								{
										
										if(i > 0 && BlockString[i-1] != BlockString[i])
										{
												GameObject p = blockMapper["" + BlockString[i]];
												createBlock(i, position, p, parent, "unit");
										}else{
												GameObject p = blockMapper[""+BlockString[i]];
												createBlock (i,position, p, parent, "last");
										}
										
								}else if(i > 0 && i < 4 && BlockString[i+1] == BlockString[i])
								{
										if(i > 0 && BlockString[i-1] == BlockString[i])
										{
												GameObject p = blockMapper[""+BlockString[i]];
												createBlock (i,position, p, parent, "middle");

										}else if(i > 0 && BlockString[i-1] != BlockString[i])
										{
												GameObject p = blockMapper[""+BlockString[i]];
												createBlock (i,position, p, parent, "first");
										}
								}else if(i == 0 && BlockString[i+1] != BlockString[i])
								{
										GameObject p = blockMapper[""+BlockString[i]];
										createBlock (i, position, p, parent, "unit");
								}else if(i == 0 && BlockString[i+1] == BlockString[i])
								{
										GameObject p = blockMapper[""+BlockString[i]];
										createBlock(i,position, p,parent, "first");
								}else if(i == 4 && BlockString[i-1] != BlockString[i])
								{
										GameObject p = blockMapper[""+BlockString[i]];
										createBlock(i, position, p, parent, "unit");
								}else if(i == 4 && BlockString[i-1] == BlockString[i])
								{
										GameObject p = blockMapper[""+BlockString[i]];
										createBlock(i, position, p, parent, "last");
								}


						}
				}
	}



	// Update is called once per frame
	void Update () {

	}
}
