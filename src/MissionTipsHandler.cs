/*
 * Shows one randomly chosen tip each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTipsHandler : MonoBehaviour
{
	[SerializeField]
	private Text missionTipsText;

	[SerializeField]
	private string[] tipsString;

	private void OnEnable()
	{
		// Integer Random.Range excludes the max, so any index from 0 to Length - 1 can be picked.
		missionTipsText.text = tipsString[Random.Range(0, tipsString.Length)];
	}

	private void Update()
	{
	}
}
