/*
 * A serializable set of integer reward and penalty amounts, edited in the inspector and not
 * calculated here.
 */
using UnityEngine;

namespace DRAVOLIN.Managers
{
    [System.Serializable]
    public class RewardValues
    {
        public int ObjectiveReward;
        public int LevelCompleteReward;
        public int LevelAttemptReward;
        public int KillReward;
        public int CivilianDeathPenalty;
        public int RemainingTimeReward;
    }
}
