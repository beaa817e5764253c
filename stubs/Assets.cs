// Stand-in for two third-party assets from the asset store: SWS (Simple Waypoint System), whose
// splineMove walks a character along a path, and EVP (Edy's Vehicle Physics), whose VehicleManager
// drives the bus. The scripts only switch the walker on and read the default vehicle; the walking and
// the driving are the host's part here.
using UnityEngine;

namespace SWS {

	public class splineMove : MonoBehaviour {
	}
}

namespace EVP {

	public class VehicleManager : MonoBehaviour {
		public int defaultVehicle;
	}
}
