/*
 * Each frame turns a UI arrow toward the navigation target relative to the TPS camera, shows the
 * horizontal distance in whole meters, and toggles the Up or Down message when the target is well
 * above or below. SetTarget, SetEnemyTarget and ResetTarget keep playerTargetDestination and
 * Target_T pointing at the same object. A null target hides both messages and leaves the arrow and
 * text as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class Navigator : MonoBehaviour {
	public GameObject playerTargetDestination;
	public GameObject tpsCamera;
	public GameObject targetPointing_Arrow;
	public Text distance_Text; 
	public GameObject Target_T;


	public GameObject UpMSG, DownMSG;

	public float MinDistance = 15;
	void Update () 
	{
		ArrowRotation_To_TargetDirection ();
	}

	public void SetTarget(GameObject target)
	{
		playerTargetDestination = target;
		Target_T = target;
	}

	public void SetEnemyTarget()
	{
		// Takes whichever object Unity returns first for the "Enemy" tag. If none exists, the
		// target becomes null.
		GameObject newTarget = GameObject.FindGameObjectWithTag ("Enemy");
		playerTargetDestination = newTarget;
		Target_T = newTarget;
	}

	public void SetTargetDistance(float dis)
	{
		MinDistance = dis;
	}

	public void ResetTarget()
	{
		playerTargetDestination = null;
		Target_T = null;
	}

	/// <summary>
	/// Applies the target assigned in the Inspector to Target_T, so the arrow follows it from the
	/// first frame.
	/// </summary>
	void Start()
	{
		SetTarget (Target_T);
		playerTargetDestination = Target_T;
	}

	void OnDisable()
	{
		// The messages are hidden on disable only when a distance text is assigned.
		if(distance_Text)
		{
			if (UpMSG != null) UpMSG.SetActive (false);
			if (DownMSG != null) DownMSG.SetActive (false);
		}
	}
	void ArrowRotation_To_TargetDirection()
	{
		if(playerTargetDestination == null)
		{
			if (UpMSG != null) UpMSG.SetActive (false);
			if (DownMSG != null) DownMSG.SetActive (false);
			return;
		}

		var camera_Transform = tpsCamera.transform;
		var direction_To_Target = playerTargetDestination.transform.position - camera_Transform.position;
		var angle_To_Target = Vector3.Angle( direction_To_Target, camera_Transform.forward );
		var sign_Direction_To_Target = Vector3.Cross( direction_To_Target, camera_Transform.forward );
		// The cross product dotted with camera up gives the side. A target 90° to the camera's
		// left gives +90, so the arrow turns counter-clockwise toward it, and a target on the
		// right gives a negative angle.
		angle_To_Target *= Mathf.Sign( Vector3.Dot( sign_Direction_To_Target, camera_Transform.up ) );
		targetPointing_Arrow.transform.localEulerAngles = new Vector3( 0, 0, angle_To_Target);

		// Height is ignored. A target 30 right, 40 ahead and 50 above reads as 50 m.
		float distanceFlat = new Vector3(playerTargetDestination.transform.position.x - camera_Transform.position.x, 0, playerTargetDestination.transform.position.z - camera_Transform.position.z).magnitude;
		// Both messages are hidden when the height gap is 10 or less; above it, the one for the
		// target's side shows.
		if(!(new Vector3(0,playerTargetDestination.transform.position.y - camera_Transform.position.y,0).magnitude>10))
		{
			if (UpMSG != null) UpMSG.SetActive (false);
			if (DownMSG != null) DownMSG.SetActive (false);
		}
		else
		{
			bool above = playerTargetDestination.transform.position.y > camera_Transform.position.y;
			if (UpMSG != null) UpMSG.SetActive (above);
			if (DownMSG != null) DownMSG.SetActive (!above);
		}

		// The int cast truncates, so 14.9 shows "14m".
		distance_Text.text = ((int)distanceFlat) + "m";

		// Within MinDistance both messages are hidden, overriding the height check above.
		if (distanceFlat < MinDistance)
		{
			if (UpMSG != null) UpMSG.SetActive (false);

			if (DownMSG != null) {
				DownMSG.SetActive (false);

				return;
			}
		}
	}

}
