/*
 * Serializable gun settings plus arrays of upgrade costs for Unity to store and edit; no logic
 * runs here.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradeCost : DCCost
{
    [SerializeField] public float magnitude = 0;
}

[Serializable]
public class GunProperty
{

    [SerializeField] public string id;

    [SerializeField] public float reloadBasicSpeed = 0;
    [SerializeField] public float bulletBasicPower = 0;
    [SerializeField] public int bulletLoaders = 0;
    [SerializeField] public int additionalSpeedloader = 0;
    /// <summary>
    /// Each entry is a DCCost carrying an extra float magnitude.
    /// </summary>
    [SerializeField] public UpgradeCost[] reloadCost;
    [SerializeField] public UpgradeCost[] bulletCost;
}
