using System;

/// <summary>
/// A tournament: its name key, round bonus and the prizes per rank.
/// </summary>
[Serializable]
public class TournamentData
{
	public string name;
	public int bonusCoin;
	public int[] bucksPrize;
	public int[] coinPrize;
}
