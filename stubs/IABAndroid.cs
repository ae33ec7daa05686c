// Stand-in for the phone store's in-app billing plug-in: not rebuilt. It answers through its
// events half a second later, as the store takes a moment: billing is supported, nothing
// is restored, and a purchase fails, for nothing is paid. Only a test's own call (AnswerForTest)
// may have a product bought or a purchase cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IABAndroid
{
	public enum TestAnswer { Unpaid, Bought, Cancelled }

	const float Answer = 0.5f;

	static readonly Dictionary<string, TestAnswer> answers = new Dictionary<string, TestAnswer>();

	public static event Action<bool> billingSupportedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseFailedEvent;

	public static void init(string publicKey)
	{
		Engine.Later(Answer, () => { if (billingSupportedEvent != null) billingSupportedEvent(true); });
	}

	public static void purchaseProduct(string productId)
	{
		TestAnswer answer;
		answers.TryGetValue(productId, out answer);
		Engine.Later(Answer, () =>
		{
			if (answer == TestAnswer.Bought && purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
			else if (answer == TestAnswer.Cancelled && purchaseCancelledEvent != null) purchaseCancelledEvent(productId);
			else if (answer == TestAnswer.Unpaid && purchaseFailedEvent != null) purchaseFailedEvent("Payment not completed.");
		});
	}

	// Reports again the products bought before.
	public static void restoreTransactions()
	{
		foreach (KeyValuePair<string, TestAnswer> product in answers)
			if (product.Value == TestAnswer.Bought)
			{
				string productId = product.Key;
				Engine.Later(Answer, () => { if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId); });
			}
	}

	// For tests only: how the store answers a purchase of this product.
	public static void AnswerForTest(string productId, TestAnswer answer) { answers[productId] = answer; }
}
