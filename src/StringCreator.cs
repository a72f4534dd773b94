using UnityEngine;
using System.Collections.Generic;
using System;

public class StringCreator : MonoBehaviour {
	public string seq1;
	public string seq2;
	public TextAsset blockLibrary;
	public List<List<string>> lib;

	char[] mapping = {'l','b','.'};

	private int i;

	private List<string> currentSeq;

	public PalaceSpawner spawner1;
	public PalaceSpawner spawner2;

	void Awake()
	{
		lib = new List<List<string>>();
		//read textfile
		string textFileContents = blockLibrary.text;
		List<string> dualStringBlock = null;
		// Library format: a line starting with "=" opens a new pattern and each following line is
		// one row of it. The end of the text closes the last pattern; a closing "=" line and a final
		// newline are allowed. Any line before the first "=" throws on the null list.
		foreach(string l in textFileContents.TrimEnd('\n').Split('\n'))
		{
						if(l.StartsWith("=")) // new element in library
						{
								if(dualStringBlock != null)
										lib.Add(dualStringBlock);	
								dualStringBlock = new List<string>(); // start new string pair element

						}else{ // add blocks if necessary
								dualStringBlock.Add (l); // add substring to the list
						}
		}
		if(dualStringBlock != null && dualStringBlock.Count > 0)
				lib.Add(dualStringBlock);

		currentSeq = new List<string>();

		BlockDestroyer.spawn += spawnThings;
	}

	/// <summary>
	/// Only side "s" rebuilds rows, so one destroyed block refills both spawners from the same five
	/// rows. Each row line needs a left and right part separated by a space.
	/// </summary>
	public void spawnThings(string s)
	{
				if(s == "s")
				{
						// Tops up with a random pattern when fewer than five rows remain; a
						// pattern shorter than needed leaves RemoveRange(0,5) throwing.
						if(currentSeq.Count < 5)
						{
							currentSeq.AddRange (lib[UnityEngine.Random.Range(0,lib.Count)]);
						}

							spawner1.LastBlock = spawner1.CreateBlock(currentSeq);
							spawner2.LastBlock = spawner2.CreateBlock(currentSeq);
							currentSeq.RemoveRange(0,5);

				}

	}

	void OnDisable()
	{
			BlockDestroyer.spawn -= spawnThings;
	}

	// Update is called once per frame
	void Update () {


	}
}
