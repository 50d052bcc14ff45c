/*
 * Picks which mission object is live when the scene loads. Every entry in Missions is deactivated,
 * then the one at index GameConstants.LEVELNO is activated and kept as currentLevel. In test mode,
 * inside the Windows or macOS editor only, the inspector's CurrentLevel replaces that index first.
 * PlayerDead forwards a death to that active mission.
 */
using GameAnalyticsSDK;
using UnityEngine;
namespace DRAVOLIN.Managers
{
    public class GameLevels : MonoBehaviour
    {
        public int CurrentLevel;
        public Level[] Missions;
        public bool TestMode;

        Level currentLevel;
        private void Awake()
        {
            for (int i = 0; i < Missions.Length; i++)
            {
                Missions[i].gameObject.SetActive(false);
            }
            if (TestMode)
            {
                if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    GameConstants.LEVELNO = CurrentLevel;
                }
            }
            // LEVELNO must be a valid index into Missions here. Awake runs before any Start, so
            // the chosen mission is set up before other scripts begin.
            currentLevel = Missions[GameConstants.LEVELNO];
            Missions[GameConstants.LEVELNO].gameObject.SetActive(true);
        }

        void Start()
        {

        }

        public void PlayerDead(GameObject player)
        {
            Debug.Log("Player Death");
            if (currentLevel != null)
            {
                currentLevel.OnDeath();
            }

        }
    }
}
