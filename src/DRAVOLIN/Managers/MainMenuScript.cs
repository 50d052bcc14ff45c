/*
 * Handles the main menu buttons. Each button plays the AudioSource on the root object before
 * acting. Enabling the menu hides the exit and level-selection panels. The Escape key opens the
 * exit panel unless the combo tutorial is showing.
 */
using UnityEngine;
using DRAVOLIN.Managers;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DRAVOLIN.Managers
{
    public class MainMenuScript : MonoBehaviour
    {

        public GameObject ExitBG;
        public GameObject LevelSelection;
        public GameObject ComboTut;

        // Use this for initialization
        void Start()
        {


        }

        void OnEnable()
        {
            ExitBG.SetActive(false);
            LevelSelection.SetActive(false);
        }

        public void Yes_Exit_Button()
        {
            // The sound is started just before Application.Quit, so it may be cut off.
            transform.root.gameObject.GetComponent<AudioSource>().Play();
            Application.Quit();
        }

        public void ComboSettingBtnPress()
        {
            SceneManager.LoadScene("ComboSelection");
        }

        public void No_Exit_Button()
        {
            transform.root.gameObject.GetComponent<AudioSource>().Play();
            ExitBG.SetActive(false);
        }

        public void MoreApps()
        {
            transform.root.gameObject.GetComponent<AudioSource>().Play();
            Application.OpenURL(GameConstants.MOREAPPS);
        }

        public void Play()
        {
            // Only plays the click sound; it does not open any panel or scene.
            transform.root.gameObject.GetComponent<AudioSource>().Play();
        }


        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // While ComboTut is visible, Escape does nothing.
                if (ComboTut.activeSelf)
                {

                }
                else
                    ExitBG.SetActive(true);
            }
        }
    }

}
