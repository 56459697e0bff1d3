// Stand-in for the image effects on the main camera; the game only switches them on and off.
using UnityEngine;

public class ScreenOverlay : MonoBehaviour
{
}

public class FastBloom : MonoBehaviour
{
}

public class Vignetting : MonoBehaviour
{
}
