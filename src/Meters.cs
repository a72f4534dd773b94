/*
 * Every 0.1 seconds, adds 0.1 × CurrentSpeed to the distance, so a speed of 20 gives 20 meters per
 * second. The rounded total is shown and stored as HighScore, and clearing KeepIncreasing stops
 * the loop.
 */
using IxlaRen.Architectural;
using System.Collections;
using UnityEngine;

public class Meters : MonoBehaviour
{
		public TextMesh PointsGui;
		private float traveledMeters;

		public bool KeepIncreasing { get; set; }

		// Use this for initialization
		void Start () 
		{
				KeepIncreasing = true;
				traveledMeters = 0;
				PointsGui.text = traveledMeters + " mt";
				StartCoroutine(Increment());
		}

		private IEnumerator Increment ()
		{
				while (KeepIncreasing)
				{
						traveledMeters += 0.1f * PlayerData.Instance.CurrentSpeed;
						PointsGui.text = Mathf.Round (traveledMeters) + " mt";
						PlayerData.Instance.HighScore = (int) Mathf.Round( traveledMeters);
						yield return new WaitForSeconds (0.1f);
				}
		}
}
