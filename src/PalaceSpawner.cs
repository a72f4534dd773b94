/*
 * Builds the side rows of a scrolling scene. Each block is an empty parent holding five random
 * facade elements in columns and sometimes a sign; pattern-driven blocks also get BlockSpawner
 * obstacles. InitialSpawn stacks the first blocks downward, and afterwards StringCreator calls
 * CreateBlock(List) each time a block rises out. Each new block is placed one step below
 * LastBlock, so LastBlock must already be set.
 */
using UnityEngine;

using System.Collections.Generic;
using IxlaRen.Architectural;

public class PalaceSpawner : MonoBehaviour {

	public List<GameObject> ElementList ;
	public string Side;
	public GameObject LastBlock{get;set;}
	public GameObject InsegnaPrefab;
	public float BlockZ;
	public float BlockRot;

	public BlockSpawner Spawner;
	public StringCreator Ss;

	/// <summary>
	/// The spacing between blocks is localScale.z times this value; the parent is a fresh
	/// GameObject with scale 1, so the step is 50 units.
	/// </summary>
	public float ScaleMultiplier = 50;
	public int InitialSpawnedBlocks = 4;
	public float InitialSpawnedBlocksPos = -150f;

	// Use this for initialization
	void Start () {
		InitialSpawn (InitialSpawnedBlocks, InitialSpawnedBlocksPos);

	}

	public void InitialSpawn(int numberOfBlocks, float startingPos)
	{
		LastBlock = CreateBlock (startingPos);
		// Adds numberOfBlocks more after the first. With the defaults, blocks sit at -150, -200,
		// -250, -300 and -350, five in all.
		for(int i=0; i<numberOfBlocks;i++)
			LastBlock = CreateBlock(LastBlock.transform.position.y - LastBlock.transform.localScale.z * ScaleMultiplier);
	}

	public GameObject CreateBlock(List<string> currentSeq)
			{

					float offset = LastBlock.transform.position.y - LastBlock.transform.localScale.z * ScaleMultiplier;

						GameObject go = new GameObject("Block");
		if(Side== "r")
		   go.transform.localRotation = Quaternion.Euler(180,0,180);

						
						go.AddComponent<VerticalMovement>();
						// Once the block rises past y = 10, BlockDestroyer raises spawn with Side
						// and destroys the block.
						BlockDestroyer bd = go.AddComponent<BlockDestroyer>();
						bd.VerticalLimit = 10;
						bd.side = Side;

						int randomBottomTexture = 0;

						for(int i=0; i<5;i++)
						{
								// Random.Range with ints excludes the upper bound, so a sign
								// appears on one block in five, at x = -30.
								if(i == 1 && Random.Range(0,5) == 1)
								{
										GameObject insegna = Instantiate(InsegnaPrefab) as GameObject;


										if(insegna != null)
										{
												insegna.transform.parent = go.transform;
												if(Side == "s")
												{
														Transform trans = insegna.transform.Find("insegna");
														trans.localScale = new Vector3(trans.localScale.x, -2.5f, trans.localScale.z);
												}
												insegna.transform.position = new Vector3((i - 4) * 10,0,0);
												
										}
										else
										{
												Debug.LogWarning("Insegna is NULL");
										}
								}
								
								
						GameObject current = Instantiate(ElementList[Random.Range (0,this.ElementList.Count)]) as GameObject;
						TextureComposer r = current.GetComponent<TextureComposer>();

			if(i == 0)
			{
			
				// Picked once at column 0 and reused, so all five elements share one texture
				// index.
				randomBottomTexture = Random.Range (0,r.Textures.Count);
			}

			r.setTexture(randomBottomTexture);

			current.transform.parent = go.transform;
			current.transform.position = new Vector3((i -2) * 10,0,0);
		
			// Each pattern line holds two five-character rows separated by a space: side r takes
			// the first and any other side takes the second. Line i becomes BlockSpawner row i, so
			// currentSeq needs at least five lines.
			Spawner.SpawnBlock((this.Side == "r")?(currentSeq[i].Split (' ')[0]):(currentSeq[i].Split (' ')[1]),i, go);
						}
			go.transform.position = new Vector3(0,offset,this.BlockZ);
			go.transform.rotation = Quaternion.Euler( new Vector3(BlockRot,0,0));
		return go;
			}

	private GameObject CreateBlock(float verticalOffset)
			{

						GameObject go = new GameObject("Block");
				
				
						go.AddComponent<VerticalMovement>();
						BlockDestroyer bd = go.AddComponent<BlockDestroyer>();
						bd.VerticalLimit = 10;
						bd.side = Side;

			int randomBottomTexture = 0;

						for(int i=0; i<5;i++)
						{
			
			
				
				if(i == 1 && Random.Range(0,5) == 1)
				{
					GameObject insegna = Instantiate(InsegnaPrefab) as GameObject;
					if(insegna != null)
					{
						insegna.transform.parent = go.transform;
						
						if(Side == "s")
						{
							Transform trans = insegna.transform.Find("insegna");
							trans.localScale = new Vector3(trans.localScale.x, -2.5f, trans.localScale.z);
						}
						insegna.transform.position = new Vector3((i - 4) * 10,0,0);
					}
					else
					{
						Debug.LogWarning("Insegna is NULL!");
					}
				}

						GameObject current = Instantiate(ElementList[Random.Range (0,this.ElementList.Count)]) as GameObject;
						TextureComposer r = current.GetComponent<TextureComposer>();

			if(i == 0)
			{
			
				randomBottomTexture = Random.Range (0,r.Textures.Count);
			}
			
			r.setTexture(randomBottomTexture);

			current.transform.parent = go.transform;
			// go is still at the origin with no rotation, so these world positions act as offsets
			// from -20 to 20 and move with go when it is placed below.
			current.transform.position = new Vector3((i -2) * 10,0,0);
		}

		go.transform.position = new Vector3(0,verticalOffset,this.BlockZ);
		go.transform.rotation = Quaternion.Euler( new Vector3(BlockRot,0,0));
		return go;
	}
}
