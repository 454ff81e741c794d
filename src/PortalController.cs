using UnityEngine;

public class PortalController : MonoBehaviour {
	// The portal that the ball comes out of.
	public GameObject siblingPortal;
}
