/*
 * Describes a shop item, keeping its effect magnitude encrypted behind EffectMagnitude.
 */
using UnityEngine;

[System.Serializable]
public class ItemData {
	public string ID;
	
	public string itemName;
	public string itemDesc;
	
	public string referencePath;
	public bool isSale;
	public DCCost itemCost;
	
	public bool isConsumable;
	public enum EffectType {
		coinIncrease = 0,
		bucksIncrease = 1,
		itemGet = 2,
		otherEffect = 100
	}

	public EffectType effectType;
	public int effectMagntude;

	public int EffectMagnitude {
		get	{ return DCUtility.decryptInt(effectMagntude); }
		set { effectMagntude = DCUtility.encryptInt(value); }
	}

	/// <summary>
	/// Treats the raw cost and magnitude fields as plain values and stores them encrypted;
	/// decryptData turns them back, so the two must alternate.
	/// </summary>
	public void encryptData() {
		itemCost.Cost = itemCost.cost;
		EffectMagnitude = effectMagntude;
	}

	public void decryptData() {
		itemCost.cost = itemCost.Cost;
		effectMagntude = EffectMagnitude;
	}
}
