/*
 * Holds a gun's two upgrade levels as DCUtility-encrypted ints in public serialized fields; the
 * properties encrypt on write and decrypt on read.
 */
using UnityEngine;

[System.Serializable]
public class GunUpgradeData {
	public string id;	// gun id
	public int upgradeStepReloadSpeed;
	public int upgradeStepBulletPower;
	
	public GunUpgradeData(string _id)
	{
		// Goes through the properties so the zeros are stored encrypted.
		this.id = _id;
		this.UpgradeStepReloadSpeed = 0;
		this.UpgradeStepBulletPower = 0;
	}

	public int UpgradeStepReloadSpeed{
		get{
			int temp = DCUtility.decryptInt(this.upgradeStepReloadSpeed);
			// Any decrypted level outside 0..10 reads as 0, e.g. 11 or -1 gives 0.
			if(temp > 10 || temp < 0) temp = 0;
			return temp;
		}
		set{
			this.upgradeStepReloadSpeed = DCUtility.encryptInt(value);
		}
	}
	
	public int UpgradeStepBulletPower{
		get{
			int temp = DCUtility.decryptInt(this.upgradeStepBulletPower);
			if(temp > 10 || temp < 0) temp = 0;
			return temp;
		}
		set{
			this.upgradeStepBulletPower = DCUtility.encryptInt(value);
		}
	}
}
