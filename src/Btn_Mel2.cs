/*
 * Sinks this button 1.7 units when any collider enters its trigger, enables melAI on the four
 * linked objects, and calls startRight or startLeft on the melAI of the object named
 * "Melnica_Btn_1". When a collider leaves, the button rises again and calls StopT on that same
 * object. The press flag keeps each sink paired with one rise.
 */
using DG.Tweening;
using UnityEngine;

public class Btn_Mel2 : MonoBehaviour
{
	public bool Right;
	public bool Left;

	public GameObject k1;
	public GameObject k2;
	public GameObject k3;
	public GameObject k4;

	/// <summary>
	/// Records whether the button is lowered, so overlapping entries don't sink it further and an
	/// exit raises it only after a sink.
	/// </summary>
	private bool press;

	private void OnTriggerEnter(Collider col)
	{
		if (col != null)
		{
			if (!press)
			{
				Debug.LogWarning("Press");
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - 1.7f,
					gameObject.transform.localPosition.z);
				press = true;
			}

			// Right is checked first, so if both flags are set only startRight runs; with neither
			// set the button moves but nothing starts.
			if (Right == true)
			{
				// If any of the four is unassigned, none is enabled, but the start call below
				// still runs.
				if ((k1 != null) && (k2 != null) && (k3 != null) && (k4 != null))
				{
					k1.GetComponent<melAI>().enabled = true;
					k2.GetComponent<melAI>().enabled = true;
					k3.GetComponent<melAI>().enabled = true;
					k4.GetComponent<melAI>().enabled = true;
				}

				GameObject.Find("Melnica_Btn_1").gameObject.GetComponent<melAI>().startRight();
				Debug.LogWarning("col");
			}
			else if (Left == true)
			{
				if ((k1 != null) && (k2 != null) && (k3 != null) && (k4 != null))
				{
					k1.GetComponent<melAI>().enabled = true;
					k2.GetComponent<melAI>().enabled = true;
					k3.GetComponent<melAI>().enabled = true;
					k4.GetComponent<melAI>().enabled = true;
				}

				GameObject.Find("Melnica_Btn_1").gameObject.GetComponent<melAI>().startLeft();
				Debug.LogWarning("col");
			}
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col != null)
		{
			if (press)
			{
				Debug.LogWarning("UnPress");
				press = false;
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 1.7f,
					gameObject.transform.localPosition.z);
			}

			// Runs on every exit, even when press was already false.
			GameObject.Find("Melnica_Btn_1").gameObject.GetComponent<melAI>().StopT();
			Debug.LogWarning("Stop" + col.name);
		}
	}

	private void Update()
	{
	}
}
