/*
 * Holds score, coin and bucks only in XOR-masked form. Each value is stored as value ^ mask, and
 * each getter XORs again to recover it, since (v ^ m) ^ m == v. The check methods compare a
 * candidate against the recovered value. Each setter first draws a fresh eight-digit mask from
 * Unity's Random.Range, so the stored number changes even when the same value is set twice.
 */
using System;
using UnityEngine;

public class MemoryData
{
	private int gameScore;

	private int bucksNum;

	private int coinNum;

	private int socrePassword = 23156018;

	private int bucksPassword = 87916503;

	private int coinPassword = 65036018;

	public MemoryData(int pScore, int pBucks, int pCoin)
	{
		this.gameScore = (pScore ^ this.socrePassword);
		this.bucksNum = (pBucks ^ this.bucksPassword);
		this.coinNum = (pCoin ^ this.coinPassword);
	}

	public bool checkScore(int pValue)
	{
		if (pValue == this.getScore())
		{
			return true;
		}
		return false;
	}

	public bool checkCoin(int pValue)
	{
		if (pValue == this.getCoin())
		{
			return true;
		}
		return false;
	}

	public bool checkBucks(int pValue)
	{
		if (pValue == this.getBucks())
		{
			return true;
		}
		return false;
	}

	public void setScore(int pValue)
	{
		this.socrePassword = UnityEngine.Random.Range(10000000, 99999999);
		this.gameScore = (pValue ^ this.socrePassword);
	}

	public void setCoin(int pValue)
	{
		this.coinPassword = UnityEngine.Random.Range(10000000, 99999999);
		this.coinNum = (pValue ^ this.coinPassword);
	}

	public void setBucks(int pValue)
	{
		this.bucksPassword = UnityEngine.Random.Range(10000000, 99999999);
		this.bucksNum = (pValue ^ this.bucksPassword);
	}

	public int getScore()
	{
		return this.gameScore ^ this.socrePassword;
	}

	public int getCoin()
	{
		return this.coinNum ^ this.coinPassword;
	}

	public int getBucks()
	{
		return this.bucksNum ^ this.bucksPassword;
	}
}
