/*
 * Serializable data for one timed line of cutscene text.
 */
using UnityEngine;

namespace DRAVOLIN.CutScene {
    [System.Serializable]
    public class StateText {
        public float TimeToShow;
        public float TimeBeforeShow;
        public string sText;
    }
}
