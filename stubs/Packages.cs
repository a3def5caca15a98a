// Stand-ins for outside packages: SWS's splineMove (moves a car along a path; here it keeps its
// speed), the car controller's dashboard readings and settings (RCC_DashboardInputs, whose KMH
// and Gear the host sets as the car's readings, and RCC_Settings), and the GameAnalytics service,
// which here only logs each event.
using UnityEngine;

namespace SWS {

	public class splineMove : MonoBehaviour {
		public float speed;

		public void ChangeSpeed (float value) {
			speed = value;
		}
	}
}

public class RCC_DashboardInputs : MonoBehaviour {
	public float KMH;
	public int Gear;
}

public class RCC_Settings {
	public static RCC_Settings instance = new RCC_Settings();
	public bool useSteeringWheelForSteering;
}

namespace GameAnalyticsSDK {

	public enum GAProgressionStatus { Start, Fail }

	public static class GameAnalytics {
		public static void NewProgressionEvent (GAProgressionStatus status, string progression01, string progression02, int score) {
			Debug.Log("GameAnalytics " + status + " " + progression01 + " " + progression02 + " " + score);
		}
	}
}
