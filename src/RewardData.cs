using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Serializable lets Unity serialize these public arrays and the list.
/// </summary>
[Serializable]
public class RewardData
{
    public int[] roundClearPrize;
    public int[] roundClearLine;
    public int[] roundParticipant;

    public List<TournamentData> tournamentData;
}

/// <summary>
/// Its two reward arrays have no enforced matching length.
/// </summary>
[Serializable]
public class RoundData {
    public int[] bucksReward;
    public int[] coinReward;
}
