/*
 * Holds game-wide state in static fields that any script can read or change without an instance,
 * plus key strings for saved preferences. GAME_CASH stores cash through PlayerPrefs under
 * CashPref, keeping currentCash as an in-memory copy.
 */
using UnityEngine;

namespace DRAVOLIN.Managers
{
    public class GameConstants : MonoBehaviour
    {
        public static int LevelReward = 0;
        public static int LEVELNO = 0;
        public static int MAX_MISSIONS = 9;
        public static float RageVal = 0f;

        public static bool RageMode = false;
        public static bool isGameOver = false;
        public static bool isGameStarted = false;
        public static bool Restrating = false;

        /// <summary>
        /// Default used when nothing is saved under CashPref, so on a first run GAME_CASH returns
        /// 1000000.
        /// </summary>
        public static int currentCash = 1000000;
        public static int GAME_CASH {
            get {
                // Each read reloads from PlayerPrefs and overwrites currentCash, so a direct
                // change to currentCash is lost unless it was saved.
                currentCash = PlayerPrefs.GetInt(CashPref, currentCash);
                return currentCash;
            }
            set {
                currentCash = value;
                // Writes through to PlayerPrefs, so the next get returns this value.
                PlayerPrefs.SetInt(CashPref, currentCash);
            }
        }
        public static string LevelNoPref = "MaxLevelPref";
        public static bool DemoMissionPlaying = false;
        public static string DemoPref = "DemoMission";
        /// <summary>
        /// GAME_CASH reads and writes under this key.
        /// </summary>
        public static string CashPref = "gamecash";
        public static string ID_OF_ROD = "RodID";
        public static string ID_OF_SelectedRod = "SelectRodID";
        public static string UpperBody = "UpperBody";
        public static string Head = "Head";
        public static string LowerBody = "LowerBody";

        public static string PACKAGE_NAME = "com.example.sniper.game";
        public static string RATEUS = "https://play.google.com/store/apps/details?id=com.example.sniper.game&hl=en";
        public static string MOREAPPS = "market://search?q=pub:Example+Publisher";
    }
}
