// Stand-in for the CnControls touch-control plug-in (not its code): only the types the HUD's fields name.
using UnityEngine;

namespace CnControls
{
	public class TouchController : MonoBehaviour { }
	public class Touchpad : MonoBehaviour { }
}
