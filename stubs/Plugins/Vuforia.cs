// Stand-in for the Vuforia AR tracker: a plain behaviour per image target, no tracking.
using UnityEngine;

namespace Vuforia
{
	public class DefaultTrackableEventHandler : MonoBehaviour
	{
	}
}
