// Stand-in for the billing service (the app store), which can't be had here: it answers unpaid, so a
// purchase fails and nothing is restored. Only a test's own call to AnswerPaid makes it answer paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Store
{
	static bool paid;
	static readonly List<string> bought = new List<string>();

	public static void AnswerPaid(bool answer)
	{
		paid = answer;
		bought.Clear();
	}

	public static void Buy(string product, Action<string> onPaid)
	{
		if (!paid)
		{
			Debug.Log("Purchase of " + product + " failed: unpaid");
			return;
		}
		bought.Add(product);
		onPaid(product);
	}

	public static void Restore(Action<string> onRestored)
	{
		Debug.Log("Restoring " + bought.Count + " purchase(s)");
		foreach (string product in bought.ToArray()) onRestored(product);
	}
}
