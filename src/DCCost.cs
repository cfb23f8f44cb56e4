using UnityEngine;
using System;

/// <summary>
/// A price: cost holds the encoded value and Cost the plain one. Cash is kept in cents.
/// </summary>
[Serializable]
public class DCCost
{
	public DCCostType costType;
	public int cost;

	public int Cost {
		get { return DCUtility.decryptInt(cost); }
		set { cost = DCUtility.encryptInt(value); }
	}

	private string format(int value)
	{
		switch (costType) {
			case DCCostType.coin: return "(c)" + value;
			case DCCostType.bucks: return "(b)" + value;
			case DCCostType.cash: return "$" + (value / 100f).ToString("0.00");
		}
		// none marks the entry after the last upgrade step.
		return "Max";
	}

	public string getCostString()
	{
		return format(Cost);
	}

	public string getSaledCostString(float salePercent, bool flag)
	{
		return format(Mathf.FloorToInt(Cost * (100f - salePercent) / 100f));
	}
}
