// Stand-in for 2DxFX (sprite shader effects): the teleportation effect; its fade is kept, nothing is drawn.
using UnityEngine;

public class _2dxFX_NewTeleportation2 : MonoBehaviour
{
	public float _Fade;
}
